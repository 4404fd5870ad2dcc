/*
 * Produces a summary timesheet as an HTML file and returns its path. GenerateReport picks an XSL
 * stylesheet from the report's grouping and writes an intermediate XML document into memory. That
 * document holds header info, one grouped tree of customers, projects and totals, and the header
 * and footer layout. It is then transformed into a file in the user's report folder.
 * CreateDataSetWithInfo loads customers, projects, categories, tasks and time entries into related
 * in-memory tables, which the three grouping methods walk to sum entry durations into TimeStorage
 * totals. The helpers read the report that GenerateReport stores in _summaryReport, so they depend
 * on that call setting it first.
 */
using System;
using System.Collections.Generic;
using Data = System.Data;
using System.Text;
using System.IO;
using System.Diagnostics;
using Xml = System.Xml;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using System.Collections;
using System.Xml.Xsl;
using ALBEZO.Common.Properties;
using ALBEZO.Localization;

namespace ALBEZO.Reports
{
    public class SummaryTimesheetReportGenerator : IReportGenerator
    {
        /// <summary>
        /// Assigned at the start of GenerateReport and read by the data-set and header-info
        /// helpers, which assume it already holds the report being generated.
        /// </summary>
        private SummaryTimesheetReport _summaryReport;

        #region IReportGenerator Members

        public string GenerateReport(Report report)
        {
            // The assertion runs only in debug builds; in a release build a report of another type
            // makes the as-cast below yield null, and the first member access then throws
            // NullReferenceException.
            Debug.Assert(report is SummaryTimesheetReport, "SummaryTimesheetReportGenerator : current report is not a summary timesheet report");
            
            _summaryReport = report as SummaryTimesheetReport;
            // Each check below appends one stylesheet name to this folder path; a Group value
            // outside the three named ones would leave only the folder.
            string transformationPattern = NavigationHelper.WorkingFolder + @"\reports\xslt\";

            if (_summaryReport.Group == GroupST.Day)
                transformationPattern += "SummaryTimesheetGroupByDay.xsl";

            if (_summaryReport.Group == GroupST.Category)
                transformationPattern += "SummaryTimesheetGroupByCategory.xsl";

            if (_summaryReport.Group == GroupST.Task)
                transformationPattern += "SummaryTimesheetGroupByTask.xsl";

            StringWriter textWriter = new StringWriter();
            // The intermediate XML goes to a StringWriter in memory and is read back for the
            // transform, so no temporary XML file is written.
            Xml::XmlTextWriter writer = new Xml::XmlTextWriter(textWriter);
            
            // The output is named after the report's FileName with .html appended, e.g. a FileName
            // of Weekly gives Weekly.html in the user's report folder.
            string outFilePath = Path.Combine(NavigationHelper.ReportFolderForUser, _summaryReport.FileName + ".html");
            
            // Creates the output file, replacing any existing one, before the XML is built; the
            // stream stays open until the transform has written into it.
            FileStream outputReportFile = File.Create(outFilePath);
            writer.Formatting = Xml::Formatting.Indented;

            DateTime fromDate = _summaryReport.From;
            DateTime toDate = _summaryReport.To;

            // Writes the XML declaration and opens the Report root, which stays open through the
            // grouping output and printLogo and is closed by the WriteEndElement below.
            WriteHeaderInfo(writer);
            
            // The grouping methods read only this DataSet, so all customers, projects, tasks and
            // entries are loaded here before any totals are computed.
            Data::DataSet dataSet = CreateDataSetWithInfo();

            // Only one grouping method runs, chosen by the same Group value as the stylesheet
            // above, so the XML shape matches the sheet that will read it.
            if (_summaryReport.Group == GroupST.Task)
            {
                GroupByTask(writer, dataSet, fromDate, toDate);
            }
            else if (_summaryReport.Group == GroupST.Category)
            {
                GroupByCategory(writer, dataSet, fromDate, toDate);
            }
            else if (_summaryReport.Group == GroupST.Day)
            {
                GroupByDay(writer, dataSet, fromDate, toDate);
            }

            // Header and footer layout are written after the grouped data but still inside the
            // Report root.
            printLogo(writer);
            
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Closing the writer flushes everything into the StringWriter, which must happen
            // before its text is read back below.
            writer.Close();

            XslCompiledTransform xslCompiledTransformer = new XslCompiledTransform();
            Xml::XmlReader reader = new Xml::XmlTextReader(new StringReader(textWriter.ToString()));

            // load the transformation sheet
            xslCompiledTransformer.Load(transformationPattern);
            
            // transform the file
            xslCompiledTransformer.Transform(reader, new Xml::XmlTextWriter(outputReportFile, System.Text.Encoding.Unicode));
            // Closing the stream completes the HTML file whose path is returned.
            outputReportFile.Close();
            return outFilePath;
        }
        
        /// <summary>
        /// Writes reportheader and reportfooter elements, each with an align value, one line
        /// element per line of the configured text, and an image element when a logo path is set
        /// and LogoPlace names that section.
        /// </summary>
        private void printLogo(Xml::XmlTextWriter writer)
        {
            
            writer.WriteStartElement("reportheader");

            writer.WriteStartElement("align");
            writer.WriteString(ReportSettings.Default.HeaderAlign);
            writer.WriteEndElement();
            
            // Removing carriage returns before splitting on line feeds treats Windows and Unix
            // breaks alike: the text Acme, CR LF, Main St gives two line elements, Acme and Main
            // St, and an empty Header still gives one empty line element.
            string[] headerLines = ReportSettings.Default.Header.Replace("\r", "").Split('\n');
            foreach (string line in headerLines)
            {
                writer.WriteStartElement("line");
                writer.WriteString(line);
                writer.WriteEndElement();
            }

            if (ReportSettings.Default.LogoPath != null && ReportSettings.Default.LogoPath.Length > 0 && ReportSettings.Default.LogoPlace.Equals("header"))
            {
                writer.WriteStartElement("image");
                writer.WriteStartElement("path");
                writer.WriteString("file:///" + ReportSettings.Default.LogoPath);
                writer.WriteEndElement();
                writer.WriteStartElement("align");
                writer.WriteString(ReportSettings.Default.LogoAlign);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("reportfooter");
            writer.WriteStartElement("align");
            writer.WriteString(ReportSettings.Default.FooterAlign);
            writer.WriteEndElement();
            
            string[] footerLines = ReportSettings.Default.Footer.Replace("\r", "").Split('\n');

            foreach (string line in footerLines)
            {
                writer.WriteStartElement("line");
                writer.WriteString(line);
                writer.WriteEndElement();
            }

            if (ReportSettings.Default.LogoPath != null && ReportSettings.Default.LogoPath.Length>0 && ReportSettings.Default.LogoPlace.Equals("footer"))
            {
                writer.WriteStartElement("image");
                writer.WriteStartElement("path");
                writer.WriteString(Path.GetFileName(ReportSettings.Default.LogoPath));
                writer.WriteEndElement();
                writer.WriteStartElement("align");
                writer.WriteString(ReportSettings.Default.LogoAlign);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Builds five tables and links them with four named relations; the grouping methods
        /// navigate the data through these names with GetChildRows.
        /// </summary>
        private Data::DataSet CreateDataSetWithInfo()
        {
            Data::DataTable tableCust = DataSetHelper.CreateTable("Customers", "CustomerID Int32 Required, CompanyName String");
            Data::DataTable tableProjects = DataSetHelper.CreateTable("Projects", "ProjectID Int32 Required, CustomerID Int32, ProjectName String");
            Data::DataTable tableCategories= DataSetHelper.CreateTable("Categories", "CategoryID Int32 Required, CategoryName String");
            Data::DataTable tableTasks = DataSetHelper.CreateTable("Tasks", "TaskID Int32 Required, Title String, Description String, ProjectID Int32, CategoryID Int32");
            Data::DataTable tableEntryLog = DataSetHelper.CreateTable("EntryLog", "EntrLogID Int32 Required, UserID Int32, ProjectID Int32, TaskID Int32, CategoryID Int32, EntryDate DateTime, Duration DateTime, Description String, Billable Boolean, TimeFrom DateTime, TimeTo DateTime, UserName String, RateType Int32, Taxable Boolean");
            Data::DataSet resultDataSet = new Data::DataSet();
            resultDataSet.Tables.Add(tableCust);
            resultDataSet.Tables.Add(tableProjects);
            resultDataSet.Tables.Add(tableCategories);
            resultDataSet.Tables.Add(tableTasks);
            resultDataSet.Tables.Add(tableEntryLog);
            
            // Relations added this way also add key constraints by default, so each parent ID must
            // be unique and each non-null child key must match an existing parent row; that is why
            // rows are loaded below parents first: customers, projects, categories, tasks, then
            // entries.
            Data::DataRelation drCustomerProjects = resultDataSet.Relations.Add("CustProjects", resultDataSet.Tables["Customers"].Columns["CustomerID"],
                resultDataSet.Tables["Projects"].Columns["CustomerID"]);

            Data::DataRelation drProjTasks = resultDataSet.Relations.Add("ProjTasks", resultDataSet.Tables["Projects"].Columns["ProjectID"],
                resultDataSet.Tables["Tasks"].Columns["ProjectID"]);

            // create foreign key child 
            Data::DataRelation drTasksEntry = resultDataSet.Relations.Add("TaskEntry", resultDataSet.Tables["Tasks"].Columns["TaskID"],
                resultDataSet.Tables["EntryLog"].Columns["TaskID"]);

            Data::DataRelation drCategoryEntry = resultDataSet.Relations.Add("CategoryEntry", resultDataSet.Tables["Categories"].Columns["CategoryID"],
                resultDataSet.Tables["EntryLog"].Columns["CategoryID"]);

            foreach (Customer customer in _summaryReport.GetAllCustomers())
            {
            	tableCust.Rows.Add(new object[] { customer.ID, customer.CompanyName });

            }
            foreach (Project project in _summaryReport.GetAllProjects())
            {
                tableProjects.Rows.Add(new object[] { project.ID, project.CustomerID, project.Name });
            }

            CategoryCollection allCategories = TaskService.GetCategoriesForTask(null);
            foreach (Category category in allCategories)
            {
                // A category the table rejects, for instance one repeating a CategoryID already
                // added, is skipped and the loop goes on with the next one.
                try
                {
                    tableCategories.Rows.Add(new object[] { category.CategoryID, category.Name });
                }
                catch
                { 
                }
            }

            foreach (Task task in _summaryReport.GetAllTasks())
            {
            	// Each task row is added before its entries, so the TaskEntry relation finds the
            	// parent task.
            	tableTasks.Rows.Add(new object[] { task.ID, task.Title, task.Description, task.ProjectID, task.CategoryID });

                // Each entry comes back as an object array that is added as a row as is, so its
                // items must follow the EntryLog column order, starting with EntrLogID, UserID,
                // ProjectID and TaskID.
                ArrayList entries = TaskService.GetTimeEntriesForTaskPlain(task, _summaryReport.AllowedUsers);
            	foreach (object[] entry in entries)
            		tableEntryLog.Rows.Add(entry);
            }

            return resultDataSet;
        }

        /// <summary>
        /// Writes Customer, Project and Task elements in data-set order, giving each Task an Hours
        /// attribute, each Project a SubTotal element and the report a closing Total; three
        /// TimeStorage accumulators are reused, each cleared after it is added to the next level.
        /// </summary>
        private void GroupByTask(Xml::XmlTextWriter writer, Data::DataSet ds, DateTime from, DateTime to)
        {
            TimeStorage totalInTask = new TimeStorage();
            TimeStorage subTotalInProject = new TimeStorage();
            TimeStorage grandTotal = new TimeStorage();
            foreach (Data::DataRow customerRow in ds.Tables["Customers"].Rows)
            {
                string customerName = (string)customerRow["CompanyName"];

                writer.WriteStartElement("Customer");
                writer.WriteAttributeString("Name", customerName);

                // foreach project in customer
                foreach (Data::DataRow projectRow in customerRow.GetChildRows("CustProjects"))
                {
                    string projectName = (string)projectRow["ProjectName"];

                    writer.WriteStartElement("Project");
                    writer.WriteAttributeString("Name", projectName);

                    // foreach child row task in project
                    foreach (Data::DataRow taskRow in projectRow.GetChildRows("ProjTasks"))
                    {
                        string taskName = (string)taskRow["Title"];

                        writer.WriteStartElement("Task");
                        writer.WriteAttributeString("Name", taskName);
                        Console.WriteLine(taskRow["Title"]);
                        // foreach child row entry in task
                        foreach (Data::DataRow entryRow in taskRow.GetChildRows("TaskEntry"))
                        {
                            DateTime entryDate = (DateTime)entryRow["EntryDate"];

                            // Both bounds are inclusive: an entry dated exactly from or to is
                            // counted, anything strictly outside is skipped.
                            if (entryDate < from || entryDate > to)
                            {
                                // not needed this entry
                                continue;
                            }
                            
                            // Duration is stored as a DateTime and only its Hour and Minute are
                            // summed, so 01:45:50 adds one hour and forty-five minutes and the
                            // fifty seconds are dropped.
                            DateTime duration = (DateTime)entryRow["Duration"];
                            
                            // With ShowEmptyLogs off, entries whose Hour and Minute are both zero,
                            // such as 00:00:40, are skipped.
                            if (ReportSettings.Default.ShowEmptyLogs == false &&
                               duration.Hour == 0 && duration.Minute == 0)
                            {
                                continue;
                            }
                            totalInTask.AddHours(duration.Hour);
                            totalInTask.AddMinutes(duration.Minute);
                        }

                        subTotalInProject += totalInTask;

                        // Task has only its Name attribute and no child content, so the Hours
                        // attribute can still be added after the entry loop.
                        writer.WriteAttributeString("Hours", totalInTask.ToString());
                        writer.WriteEndElement();
                        // Cleared only after it has been added to the project subtotal and
                        // written, so the next task starts from zero.
                        totalInTask.Clear();
                    }
                    // The project SubTotal follows its Task elements inside Project; its
                    // accumulator is then added to the grand total and reset for the next project.
                    writer.WriteElementString("SubTotal", subTotalInProject.ToString());

                    grandTotal += subTotalInProject;
                    subTotalInProject.Clear();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Total is written after the last Customer, directly inside the Report root.
            writer.WriteElementString("Total", grandTotal.ToString());
        }

        /// <summary>
        /// Groups a project's entries by category in two passes: first it collects entry IDs per
        /// CategoryID from every task in the project, then for each category it looks the entries
        /// up again, applies the date range and sums their hours.
        /// </summary>
        private void GroupByCategory(Xml::XmlTextWriter writer, Data::DataSet ds, DateTime from, DateTime to)
        {
            TimeStorage totalInCategory = new TimeStorage();
            TimeStorage subTotalInProject = new TimeStorage();
            TimeStorage grandTotal = new TimeStorage();
            //first level : customer
            foreach (Data::DataRow customerRow in ds.Tables["Customers"].Rows)
            {
                string customerName = (string)customerRow["CompanyName"];

                writer.WriteStartElement("Customer");
                writer.WriteAttributeString("Name", customerName);

                // second level : project
                foreach (Data::DataRow projectRow in customerRow.GetChildRows("CustProjects"))
                {
                    string projectName = (string)projectRow["ProjectName"];
                    // Set when the project has any entry at all, whether or not it falls in the
                    // date range, and decides whether a Project element is opened and later
                    // closed.
                    bool isOurCustomerAndItsProjects = false;
                    Hashtable hashCategoryList = new Hashtable();

                    // third level : task
                    foreach (Data::DataRow taskRow in projectRow.GetChildRows("ProjTasks"))
                    {
                        //fourth level : entry
                        foreach (Data::DataRow entryRow in taskRow.GetChildRows("TaskEntry"))
                        {
                            // Keys are the boxed CategoryID values, so entries from different
                            // tasks with the same category share one list of EntrLogID values.
                            if(hashCategoryList.ContainsKey(entryRow["CategoryID"]) == false)
                                hashCategoryList.Add(entryRow["CategoryID"], new ArrayList());
                            ArrayList categoryList = (ArrayList)hashCategoryList[entryRow["CategoryID"]];
                            categoryList.Add(entryRow["EntrLogID"]);
                            isOurCustomerAndItsProjects = true;
                        }
                    }
                    
                    if (isOurCustomerAndItsProjects)
                    {
                        writer.WriteStartElement("Project");
                        writer.WriteAttributeString("Name", projectName);
                    }
                    // Hashtable order is unspecified, so categories come out in no particular
                    // order; the int loop variable relies on the keys being Int32 values from the
                    // CategoryID column.
                    foreach (int categoryID in hashCategoryList.Keys)
                    {
                        System.Data.DataRow[] selectedCategoryRow = ds.Tables["Categories"].Select(string.Format("CategoryID={0}", categoryID));
                        if (selectedCategoryRow.Length > 0)
                        {
                            string categoryName = (string)selectedCategoryRow[0]["CategoryName"];
                            writer.WriteStartElement("Category");
                            writer.WriteAttributeString("Name", categoryName);
                            Console.WriteLine(selectedCategoryRow[0]["CategoryName"]);
                            ArrayList entriesList = (ArrayList)hashCategoryList[categoryID];
                            
                            // fifth level : all logs of task
                            foreach (int entryID in entriesList)
                            {
                            	// Looks each collected entry up again by EntrLogID; the date
                            	// filter is applied here, not while collecting, so a category
                            	// whose entries all fall outside the range still appears with zero
                            	// hours.
                            	System.Data.DataRow[] entries = ds.Tables["EntryLog"].Select(string.Format("EntrLogID={0}", entryID));
                            	if(entries.Length > 0){
                                	DateTime date = (DateTime)entries[0]["EntryDate"];
                                	if (date < from || date > to)
                                	{
                                    	// not needed this entry
                                    	continue;
                                	}
                                    
                                	DateTime duration = (DateTime) entries[0]["Duration"];
									totalInCategory.AddHours(duration.Hour);
									totalInCategory.AddMinutes(duration.Minute);
                            	}
							
                            }
                        }
                        subTotalInProject += totalInCategory;
                        // Written as an attribute of the Category element, then the accumulator is
                        // reset for the next category.
                        writer.WriteAttributeString("Hours", totalInCategory.ToString());
                        totalInCategory.Clear();
                        writer.WriteEndElement();
                    }

                    // Matches the check above, so SubTotal and the closing tag are written only
                    // for a Project element that was opened.
                    if (isOurCustomerAndItsProjects)
                    {
                        writer.WriteElementString("SubTotal", subTotalInProject.ToString());
                        grandTotal += subTotalInProject;
                        subTotalInProject.Clear();
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteElementString("Total", grandTotal.ToString());
        }

        /// <summary>
        /// For each project, sums entry durations per EntryDate and writes one Date element per
        /// date in ascending order, each with an Hours child, then the project SubTotal and, at the
        /// end, the grand Total.
        /// </summary>
        private void GroupByDay(Xml::XmlTextWriter writer, Data::DataSet ds, DateTime from, DateTime to)
        {
            TimeStorage totalInProject = new TimeStorage();
            TimeStorage grandTotal = new TimeStorage();

            foreach (Data::DataRow customerRow in ds.Tables["Customers"].Rows)
            {
                string customerName = (string)customerRow["CompanyName"];

                writer.WriteStartElement("Customer");
                writer.WriteAttributeString("Name", customerName);

                // foreach project in customer
                foreach (Data::DataRow projectRow in customerRow.GetChildRows("CustProjects"))
                {
                    string projectName = (string)projectRow["ProjectName"];

                    writer.WriteStartElement("Project");
                    writer.WriteAttributeString("Name", projectName);
                    //fetch rows
                    int projectID = (int) projectRow["ProjectID"];
                    // Entries are selected by their own ProjectID column rather than through the
                    // task relation.
                    string filterExpression = string.Format("ProjectID = {0}",projectID);
              		Data::DataRow[] rows = ds.Tables["EntryLog"].Select(filterExpression,"EntryDate ASC");
                    // Keyed by the full EntryDate, so entries merge only when date and time of day
                    // match exactly.
                    Hashtable hash = new Hashtable();
                    foreach(Data::DataRow row in rows){
                        DateTime date = (DateTime)row["EntryDate"];
                        if (date < from || date > to)
                        {
                            continue;
                        }
                        DateTime duration = (DateTime) row["Duration"];
                        if(hash.ContainsKey(date)){
                            DateTime storedValue = (DateTime)hash[date];
                            // A repeated date adds this entry's hours and minutes to the stored
                            // sum: entries of 02:30 then 01:45 give 02:30, then 03:30, then 04:15.
                            storedValue = storedValue.AddHours(duration.Hour);
                            storedValue = storedValue.AddMinutes(duration.Minute);
                            hash[date] = storedValue;
                        } else {
                            // The first entry for a date is stored as its own duration.
                            hash[date] = duration;
                        }
                    }
                    // Hashtable order is unspecified, so copying into a SortedList restores
                    // ascending date order; the sort passed to Select alone would not survive the
                    // hash.
                    SortedList sortedTotalsByDate = new SortedList(hash);
                    
                    IDictionaryEnumerator enumerator = sortedTotalsByDate.GetEnumerator();
                    while (enumerator.MoveNext()){
                        writer.WriteStartElement("Date");
                        // ToShortDateString follows the current culture's date format.
                        writer.WriteAttributeString("Value", ((DateTime)enumerator.Key).ToShortDateString());
                            DateTime duration = (DateTime)enumerator.Value;
                        totalInProject += duration;
                        // Each date's sum is written on its own through a fresh TimeStorage, while
                        // the project total keeps accumulating.
                        TimeStorage ts = new TimeStorage(duration);
                        writer.WriteElementString("Hours", ts.ToString());
                        writer.WriteEndElement();
                    }
                    sortedTotalsByDate.Clear();
                    writer.WriteElementString("SubTotal", totalInProject.ToString());
                    grandTotal += totalInProject;
                    // Reset after being added to the grand total so the next project starts from
                    // zero.
                    totalInProject.Clear();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteElementString("Total", grandTotal.ToString());
        }

        /// <summary>
        /// Starts the document and opens the Report root, which is left open for GenerateReport to
        /// close, then writes a complete HeaderInfo element listing users, date range, every
        /// customer, project and task name, the grouping and the From and To dates.
        /// </summary>
        private void WriteHeaderInfo(Xml::XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Report");
            // The Type attribute is the localized text for the key ReportTypeST.
            writer.WriteAttributeString("Type", GetString("ReportTypeST"));
            writer.WriteStartElement("HeaderInfo");
            writer.WriteElementString("AllowedUsers", _summaryReport.AllowedUsers);
            writer.WriteElementString("TimeRange", _summaryReport.DateRange.ToString());
            
            writer.WriteStartElement("Companies");
            foreach (Customer customer in _summaryReport.GetAllCustomers())
            {
                writer.WriteElementString("Company", customer.CompanyName);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project project in _summaryReport.GetAllProjects())
            {
                writer.WriteElementString("Project", project.Name);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tasks");
            foreach (Task task in _summaryReport.GetAllTasks())
            {
                writer.WriteElementString("Task", task.Title);
            }
            writer.WriteEndElement();

            // The enum name, such as Category, is written, not its number.
            writer.WriteElementString("GroupBy", _summaryReport.Group.ToString());

            writer.WriteStartElement("Date");
            writer.WriteElementString("From", _summaryReport.From.ToShortDateString());
            writer.WriteElementString("To", _summaryReport.To.ToShortDateString());

            writer.WriteEndElement(); //Date

            writer.WriteEndElement(); //HeaderInfo
        }

        /// <summary>
        /// Looks up a localized report string by key through the shared globalizer.
        /// </summary>
        private string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetReportString(name);
        }

        #endregion
    }
}
