/*
 * Builds the nodes of a WinForms TreeView from the customers, projects and tasks held in
 * ObjectsTree, storing each entity in its node's Tag and choosing the node image from the entity's
 * EPID and rate type. Every node goes in through InsertNode, so each level stays ordered by its
 * text. Filling is either full, recursing through every level, or one level ahead, where a node
 * that has children gets a dummy child in front of its real ones. RequestProjectNodes and
 * RequetTaskNodes take a node whose children already exist and rebuild the level below each child.
 * Tasks nest by ParentID inside their project's task list, and ParentID 0 marks a top-level task.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using Task = ALBEZO.BusinessLogic.Entities.Task;

namespace ALBEZO.Controls
{
    using Common.GUI;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds no per-instance data; every lookup goes to the ObjectsTree collections, so the tree
    /// reflects whatever they contain at the time of the call.
    /// </summary>
    public class NativeTreeViewDataProvider : INativeTreeViewDataProvider
    {
        #region SendMessage API
        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls
        /// the window procedure for the specified window and does not return until the window
        /// procedure has processed the message.
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure is to receive the message.</param>
        /// <param name="uMsg">Specifies the message to be sent.</param>
        /// <param name="wParam">Specifies additional message-specific information.</param>
        /// <param name="lParam">
        /// Specifies additional message-specific information. (As for ints and Handles, Pointers are
        /// marshalled as 4 bytes on 32 bit architectures, and 8 bytes on 64 bit ones.)
        /// </param>
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Messages uMsg, int wParam, IntPtr lParam);
        #endregion

        /// <summary>
        /// Expects node's children to be project nodes tagged with Project; each one is cleared and
        /// refilled with its top-level tasks.
        /// </summary>
        public void RequestProjectNodes(TreeView treeView, TreeNodeBaseNative node)
        {
            Fill(node.Nodes, node, typeof(Project), false);
        }

        /// <summary>
        /// Expects node's Tag to be a Project or a Task and its children to be task nodes; each
        /// child gets its direct subtasks.
        /// </summary>
        public void RequetTaskNodes(TreeView treeView, TreeNodeBaseNative node)
        {
            Fill(node.Nodes, node, typeof(BusinessLogic.Entities.Task), false);
        }

        /// <summary>
        /// Adds customer nodes at the root of the tree; with fillAllSubitems false only projects
        /// are added under each customer, with true the whole hierarchy is built.
        /// </summary>
        public void RequestCustomerNodes(TreeView treeView, bool fillAllSubitems)
        {
            Fill(treeView.Nodes, null, typeof(Customer), fillAllSubitems);
        }

        /// <summary>
        /// The customer's projects become root nodes of the tree, with all their tasks and subtasks
        /// below them.
        /// </summary>
        public void RequestAllNodesForCustomer(Customer customer, TreeView treeView)
        {
            FillCustomerNodes(treeView.Nodes, customer, true);
        }

        public void RequestAllNodesForProject(Project project, TreeView treeView)
        {
            FillProjectNodes(treeView.Nodes, project, true);
        }

        public void RequestAllNodesForTask(BusinessLogic.Entities.Task task, TreeView treeView)
        {
            FillTaskNodes(treeView.Nodes, task, true);
        }

        /// <summary>
        /// Projects come from ObjectsTree.Projects keyed by CustomerID; with fillSubNodes true each
        /// project is filled down to its deepest subtask.
        /// </summary>
        private void FillCustomerNodes(TreeNodeCollection col,
                                       Customer customer,
                                       bool fillSubNodes)
        {

            int image = 0;
            var projects = (ArrayList)ObjectsTree.Projects[customer.CustomerID];
            TreeNodeBaseNative projectNode;

            foreach (Project project in projects)
            {
                image = (int)TreeNodeImageIndex.PROJECT;
                if (project.EPID != 0)
                {
                    image = (int)TreeNodeImageIndex.EPROJECT;
                }

                projectNode = new TreeNodeBaseNative(project.Name, image, image);
                InsertNode(col, projectNode);
                projectNode.Tag = project;
                Debug.Assert(projectNode.Tag != null);
                if (fillSubNodes)
                {
                    FillProjectNodes(projectNode.Nodes, project, true);
                }
            }
        }

        private void FillProjectNodes(TreeNodeCollection col,
                                      Project project,
                                      bool fillSubNodes)
        {
            // The project's list holds every task at every depth, so the ParentID check below
            // keeps only the top level.
            var tasks = (ArrayList)ObjectsTree.Tasks[project.ProjectID];
            int image;
            TreeNodeBaseNative taskNode;

            foreach (Task task in tasks)
            {
                // ParentID 0 marks a top-level task; deeper tasks are added by FillTaskNodes under
                // their parent.
                if (task.ParentID == 0)
                {
                    // The checks below run in order and later ones overwrite earlier ones: a FLAT
                    // task with EPID 5 first gets ETASK, then EFTASK, and a PROJECT-rate task gets
                    // PROJECT_TASK whatever its EPID.
                    image = (int)TreeNodeImageIndex.TASK;

                    if (task.EPID != 0)
                    {
                        image = (int)TreeNodeImageIndex.ETASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.PROJECT)
                    {
                        image = (int)TreeNodeImageIndex.PROJECT_TASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.FLAT && task.EPID == 0)
                    {
                        image = (int)TreeNodeImageIndex.FTASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.FLAT && task.EPID != 0)
                    {
                        image = (int)TreeNodeImageIndex.EFTASK;
                    }

                    taskNode = new TreeNodeBaseNative(task.Title, image, image);
                    InsertNode(col, taskNode);
                    taskNode.Tag = task;
                    if (fillSubNodes)
                    {
                        FillTaskNodes(taskNode.Nodes, task, true);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the children of parentTask by scanning the whole task list of its project for a
        /// matching ParentID, so each call costs one pass over that list; with fillSubNodes true it
        /// recurses depth-first into each child found.
        /// </summary>
        private void FillTaskNodes(TreeNodeCollection col,
                                   Task parentTask,
                                   bool fillSubNodes)
        {
            var tasks = (ArrayList)ObjectsTree.Tasks[parentTask.ProjectID];
            int image;
            TreeNodeBaseNative taskNode;

            foreach (Task task in tasks)
            {
                if (task.ParentID == parentTask.TaskID)
                {
                    image = (int)TreeNodeImageIndex.TASK;

                    if (task.EPID != 0)
                    {
                        image = (int)TreeNodeImageIndex.ETASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.PROJECT)
                    {
                        image = (int)TreeNodeImageIndex.PROJECT_TASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.FLAT && task.EPID == 0)
                    {
                        image = (int)TreeNodeImageIndex.FTASK;
                    }

                    if (task.RateType == (int)Task.RateTypes.FLAT && task.EPID != 0)
                    {
                        image = (int)TreeNodeImageIndex.EFTASK;
                    }

                    taskNode = new TreeNodeBaseNative(task.Title, image, image);
                    InsertNode(col, taskNode);
                    taskNode.Tag = task;
                    if (fillSubNodes)
                    {
                        FillTaskNodes(taskNode.Nodes, task, true);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on nodeType: Customer fills the given collection from scratch, while Project
        /// and Task walk the existing children of parentNode and rebuild one level below each of
        /// them.
        /// </summary>
        private void Fill(TreeNodeCollection col,
                          TreeNodeBaseNative parentNode,
                          Type nodeType,
                          bool fillAllSubitems)
        {

            if (nodeType == typeof(Customer))
            {

                try
                {

                    foreach (Customer customer in ObjectsTree.Customers.Values)
                    {
                        // When completed items are hidden by the setting, disabled customers get
                        // no node at all.
                        if (!(ALBEZO.Common.Properties.MainSettings.Default.IsCompletedShown))
                        {
                            if (!customer.IsEnabled)
                            {
                                continue;
                            }
                        }
                        int image = (int)TreeNodeImageIndex.CUSTOMER;
                        if (customer.EPID != 0)
                        {
                            image = (int)TreeNodeImageIndex.ECUSTOMER;
                        }
                        var customerNode = new TreeNodeBaseNative(customer.CompanyName,
                                                                  image, image);
                        customerNode.Text = customer.CompanyName;
                        customerNode.Tag = customer;
                        InsertNode(col, customerNode);
                        // In one-level mode, a dummy child is added to a customer that has
                        // projects, ahead of the project nodes filled just below it.
                        if (((ArrayList)ObjectsTree.Projects[customer.CustomerID]).Count > 0 && !fillAllSubitems)
                        {
                            customerNode.AddDummyNode();
                        }

                        // Runs for every customer; with fillAllSubitems false it adds the project
                        // nodes without their tasks.
                        FillCustomerNodes(customerNode.Nodes, customer, fillAllSubitems);
                    }

                }
                catch (InvalidOperationException ie)
                {
                    string msg = ie.Message;
                    // Both handlers rethrow with a bare throw, so the caller gets the original
                    // exception and stack trace; the second one also writes the trace to the
                    // console first.
                    throw;
                }
                catch (Exception e)
                {
                    string msg = e.Message;
                    string src = e.Source;
                    Console.WriteLine(e.StackTrace);
                    throw;
                }
            }
            else if (nodeType == typeof(Project))
            {

                // Only one-level filling is supported here; a true flag ends the call with
                // NotImplementedException before any node is touched.
                if (fillAllSubitems)
                {
                    throw new NotImplementedException("fillAllSubitems = true not implement for project");
                }

                foreach (TreeNodeBaseNative projectNode in parentNode.Nodes)
                {
                    // Children with no Tag, such as a dummy node, are skipped.
                    if (projectNode.Tag != null)
                    {
                        // Clearing first makes the call repeatable: a second call rebuilds the
                        // same children instead of adding them twice.
                        projectNode.Nodes.Clear();
                        Project project = (Project)projectNode.Tag;
                        // The count covers all of the project's tasks, not only top-level ones, so
                        // a project whose tasks are all subtasks still gets a dummy node.
                        if (((ArrayList)ObjectsTree.Tasks[project.ProjectID]).Count > 0)
                        {
                            projectNode.AddDummyNode();
                        }

                        FillProjectNodes(projectNode.Nodes, project, false);
                    }
                }
            }
            else if (nodeType == typeof(BusinessLogic.Entities.Task))
            {

                if (fillAllSubitems)
                {
                    throw new NotImplementedException("fillAllSubitems = true not implement for task");
                }

                // parentNode's Tag must be an Entity; a Project parent and a Task parent get the
                // same handling of their task children.
                var parentNodeObject = (Entity)parentNode.Tag;
                if (parentNodeObject is Project)
                {
                    foreach (TreeNodeBaseNative taskNode in parentNode.Nodes)
                    {
                        if (taskNode.Tag != null)
                        {
                            taskNode.Nodes.Clear();
                            var task = (BusinessLogic.Entities.Task)taskNode.Tag;
                            var tasks = (ArrayList)ObjectsTree.Tasks[task.ProjectID];
                            // Counts direct subtasks only; for a task with ID 7, only tasks with
                            // ParentID 7 count.
                            int numSubtasks = 0;
                            foreach (object obj in tasks)
                            {
                                var t = (BusinessLogic.Entities.Task)obj;
                                if (t.ParentID == task.TaskID)
                                    numSubtasks++;
                            }
                            if (numSubtasks > 0)
                                taskNode.AddDummyNode();

                            FillTaskNodes(taskNode.Nodes, task, false);
                        }
                    }
                }
                else if (parentNodeObject is BusinessLogic.Entities.Task)
                {
                    foreach (TreeNodeBaseNative taskNode in parentNode.Nodes)
                    {
                        if (taskNode.Tag != null)
                        {
                            taskNode.Nodes.Clear();
                            var task = (BusinessLogic.Entities.Task)taskNode.Tag;
                            var tasks = (ArrayList)ObjectsTree.Tasks[task.ProjectID];
                            int numSubtasks = 0;
                            foreach (object obj in tasks)
                            {
                                var t = (BusinessLogic.Entities.Task)obj;
                                if (t.ParentID == task.TaskID)
                                    numSubtasks++;
                            }

                            if (numSubtasks > 0)
                                taskNode.AddDummyNode();

                            FillTaskNodes(taskNode.Nodes, task, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps col in ascending text order by walking to the first entry that does not sort
        /// before the new node. For texts "A", "C" and new "B": "B" is after "A" so i becomes 1,
        /// "B" is before "C" so the loop stops, and "B" is inserted at index 1. An equal text stops
        /// the walk, so the new node lands in front of existing nodes with the same text. The
        /// compare is string.CompareTo, which is culture-sensitive.
        /// </summary>
        public static void InsertNode(TreeNodeCollection col, TreeNodeBaseNative parentNode)
        {
            // find position
            int i = 0;
            while (i < col.Count && parentNode.Text.CompareTo(col[i].Text) > 0)
            {
                i++;
            }

            // Insert cannot be used once the walk passes the last entry, so the node is appended
            // instead.
            if (i == col.Count)
                col.Add(parentNode);
            else
                col.Insert(i, parentNode);
        }

        private void SetNodeBoldMode(Infragistics.Win.UltraWinTree.UltraTreeNode node,
                                     bool isBold)
        {
        }

        private void InitializeComponent()
        {
        }
    }

    /// <summary>
    /// Values are passed as the message id of the SendMessage import above.
    /// </summary>
    internal enum Messages
    {
        /// <summary>
        /// Sent to a window to allow or prevent changes in that window from being redrawn.
        /// </summary>
        WM_SETREDRAW = 0x000B
    }

}
