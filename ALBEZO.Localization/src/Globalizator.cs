/*
 * Translates Windows Forms screens and looks up display strings from an XML file named
 * locale.<culture>.xml next to the assembly. Translate or Localize walks a control tree
 * recursively. For each child it finds property values under the root control's class element and
 * assigns them by reflection, with extra passes for list view items, toolbar tools and tabs, which
 * are matched by index. The GetString overloads read text entries for a class type, or global
 * entries when no control is set, and cache each table in a hashtable. The control passed to
 * Translate or GetString(Control, ...) becomes shared state that later lookups and queries depend
 * on.
 */
using System;
using System.Collections;               
using System.Globalization;
using System.Reflection;
using System.Xml;
using ALBEZO;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;


namespace ALBEZO.Localization {
	public class Globalizator {		
		private System.Windows.Forms.Control _mainCtrl;
		private Control TranslatedControl {get{return _mainCtrl;} set{_mainCtrl=value;}}
		/// <summary>
		/// Full type names whose instances are matched in the XML by their index attribute rather
		/// than by name; MakeQuerry consults this list.
		/// </summary>
		readonly ArrayList _controlsWithIndex = new ArrayList();
		/// <summary>
		/// Full type names of controls whose whole subtree Localize skips.
		/// </summary>
		readonly ArrayList _ignoreLocalizationList = new ArrayList();
		// CurrentCulture для переводимых контролов
		public CultureInfo TranslateCulture{get{return _ci;} set {_ci=value;}}
		/// <summary>
		/// Stays en-US when the parameterless constructor is used; the culture name forms the file
		/// name, so en-US gives locale.en-US.xml.
		/// </summary>
		private CultureInfo _ci = new CultureInfo("en-US");
		
		/// <summary>
		/// Cache of name-to-text tables keyed by a Type, or by Guid.Empty for global strings;
		/// entries live as long as the instance, so a later TranslateCulture change does not reload
		/// tables already cached.
		/// </summary>
		private Hashtable strings		= new Hashtable();
		/// <summary>
		/// Lazily loaded document used for control translation and as the load fallback; it keeps
		/// the culture that was current at its first load.
		/// </summary>
		XmlDocument _inertnalXmlDoc = null;

		public Globalizator( Control ctrl, CultureInfo culture) {
			_mainCtrl = ctrl;
			_ci = culture;
			_controlsWithIndex.Add("System.Windows.Forms.ListViewItem");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinToolbars.ButtonTool");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinToolbars.PopupMenuTool");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinTabControl.UltraTab");

			_ignoreLocalizationList.Add("ALBEZO.Controls.ReportsPage");
		}

		/// <summary>
		/// Leaves the root control null, so GetString(string) serves global strings until Translate
		/// or GetString(Control, ...) sets a root.
		/// </summary>
		public Globalizator() {
			_controlsWithIndex.Add("System.Windows.Forms.ListViewItem");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinToolbars.ButtonTool");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinToolbars.PopupMenuTool");
			_controlsWithIndex.Add("Infragistics.Win.UltraWinTabControl.UltraTab");

			_ignoreLocalizationList.Add("ALBEZO.Controls.ReportsPage");
		}

		/// <summary>
		/// Stores the control as the root before walking it; the root's type selects the class
		/// element for every descendant.
		/// </summary>
		public void Translate(Control ctrl) {
			_mainCtrl = ctrl;
			Localize();
		}
		/// <summary>
		/// A null root throws here, since Localize(Control) calls GetType on it.
		/// </summary>
		public void Localize() {
			Localize(_mainCtrl);
		}

		public string GetString(Control control, string name) {
			string retVal = "";
			// Replaces the root control as a side effect, so a later Localize or GetString(string)
			// works against this control.
			TranslatedControl = control;
			retVal = GetString(name);
			return retVal;
		}

		public string GetString(System.Type simpleClassType, string name) {
			// Builds the table for this type once: every text element under the matching class
			// element is keyed by its name attribute and takes the value attribute if present,
			// otherwise the element's inner text.
			if(!strings.ContainsKey(simpleClassType)) {
				Hashtable currStrings = new Hashtable();
				XmlDocument locXmlDoc = new System.Xml.XmlDocument();
				locXmlDoc.XmlResolver = null;
				try {
					locXmlDoc.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "locale."+_ci.Name+".xml"));
				}catch( Exception ex) {					 
					// Falls back to the cached InertnalXmlDoc, which is read from the same
					// culture-named path.
					locXmlDoc = LoadInternalXML("locale.xml");
					System.Console.WriteLine(ex.Message);					
				}
				string querry = "//locale/class[@type=\""+simpleClassType.FullName+"\"]/strings/text";
				XmlNodeList strNodeList = locXmlDoc.SelectNodes(querry);
				foreach(XmlNode strNode in strNodeList) {
					// Hashtable.Add throws on a repeated name within the class, and the exception
					// leaves the type uncached, so the next call tries again.
					if(strNode.Attributes["value"]!=null)
						currStrings.Add(strNode.Attributes["name"].Value,strNode.Attributes["value"].Value);
					else
						currStrings.Add(strNode.Attributes["name"].Value,strNode.InnerText);
				}
				this.strings.Add(simpleClassType, currStrings);
			}
			if(((strings[simpleClassType] as Hashtable)).ContainsKey(name)) {
				return (((strings[simpleClassType] as Hashtable))[name] as string);
			}
			// An unknown name is reported on the console and yields an empty string rather than an
			// exception.
			Console.WriteLine(String.Format("Localization Error: type:{0} name:{1}",simpleClassType.ToString(),name));
			return string.Empty;					
		}				

		private XmlDocument LoadInternalXML(string filename){
			return InertnalXmlDoc;
		}

		private XmlDocument InertnalXmlDoc{
			get{
				// Loaded on first access only and without exception handling, so a missing file
				// surfaces to the caller on that access.
				if(_inertnalXmlDoc == null) {
					_inertnalXmlDoc = new System.Xml.XmlDocument();
					_inertnalXmlDoc.XmlResolver = null;
					_inertnalXmlDoc.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "locale."+_ci.Name+".xml"));
				}
				return _inertnalXmlDoc;
			}
		}

		public string GetString(string name) {
			if(_mainCtrl!=null) {
				if(!strings.ContainsKey(_mainCtrl.GetType())) {
					Hashtable currStrings = new Hashtable();
					XmlDocument locXmlDoc = new System.Xml.XmlDocument();
					locXmlDoc.XmlResolver = null;
					try {
						locXmlDoc.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "locale."+_ci.Name+".xml"));						
					}catch( Exception ex) {						 
						locXmlDoc = LoadInternalXML("locale.xml");
						System.Console.WriteLine(ex.Message);						
					}
					string querry = "//locale/class[@type=\""+_mainCtrl.GetType().FullName+"\"]/strings/text";
					XmlNodeList strNodeList = locXmlDoc.SelectNodes(querry);
					foreach(XmlNode strNode in strNodeList) {
						if(strNode.Attributes["value"]!=null)
							currStrings.Add(strNode.Attributes["name"].Value,strNode.Attributes["value"].Value);
						else
							currStrings.Add(strNode.Attributes["name"].Value,strNode.InnerText);
					}
					this.strings.Add(_mainCtrl.GetType(), currStrings);
				}
				if(((strings[_mainCtrl.GetType()] as Hashtable)).ContainsKey(name)) {
					return (((strings[_mainCtrl.GetType()] as Hashtable))[name] as string);
				}
				Console.WriteLine(String.Format("Localization Error: type:{0} name:{1}",_mainCtrl.GetType(),name));
				return string.Empty;
			} else {
				// With no root control, global text elements directly under locale/strings are
				// cached under the Guid.Empty key, which cannot collide with the Type keys.
				if(!strings.ContainsKey(Guid.Empty)) {
					Hashtable currStrings = new Hashtable();
					XmlDocument locXmlDoc = new System.Xml.XmlDocument();
					locXmlDoc.XmlResolver = null;
					try {
						locXmlDoc.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "locale."+_ci.Name+".xml"));
					}catch( Exception ex) {						
						locXmlDoc = LoadInternalXML("locale.xml");
						System.Console.WriteLine(ex.Message);						
					}
					string querry = "//locale/strings/text";
					XmlNodeList strNodeList = locXmlDoc.SelectNodes(querry);
					foreach(XmlNode strNode in strNodeList) {
						if(strNode.Attributes["value"]!=null)							
							currStrings.Add(strNode.Attributes["name"].Value,strNode.Attributes["value"].Value);							
						else							
							currStrings.Add(strNode.Attributes["name"].Value,strNode.InnerText);
					}
					this.strings.Add(Guid.Empty, currStrings);
				}
				if(((strings[Guid.Empty] as Hashtable)).ContainsKey(name)) {
					return (((strings[Guid.Empty] as Hashtable))[name] as string);
				}
				Console.WriteLine(String.Format("Localization Error: name:{0}",name));
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the file again on every call without caching and returns the second attribute of
		/// the first report text with the given name, so for &lt;text name="a" value="b"/&gt; it
		/// returns b; attribute order in the XML matters.
		/// </summary>
		public string GetReportString(string name) {
			XmlDocument locXmlDoc = new System.Xml.XmlDocument();
			locXmlDoc.XmlResolver = null;
			try {
				locXmlDoc.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "locale."+_ci.Name+".xml"));
			}catch( Exception ex) {				
				locXmlDoc = LoadInternalXML("locale.xml");
				System.Console.WriteLine(ex.Message);				
			}
			string quer = "//locale/reports/strings/text[@name=\""+name+"\"]";
			XmlNode reportStrNode = locXmlDoc.SelectSingleNode(quer);
			if(reportStrNode == null) {
				Console.WriteLine(String.Format("Localization Error: report name:{0}",name));
				return string.Empty;
			}
			return reportStrNode.Attributes[1].Value;

		}

		private void Localize(Control control) {
			// получаем тип контрола
			System.Type controlType = control.GetType();
			// The ignore check applies to this control; an ignored type stops the recursion below
			// it.
			if(IsControlInIgnoreList(controlType))
				return;
			
			// перебираем дочерние элменты
			foreach(Control childCtrl in control.Controls) {
				
				// имя дочернего элемента
				string chlCtrlName = childCtrl.Name;
				// тип дочернего элемента
				System.Type chltCtrlType = childCtrl.GetType();

				// обработка специфических элементов
				if(childCtrl is ListView) {
					ListView lstView = childCtrl as ListView;
					this.LocalizeListView(lstView);
				} else if(childCtrl is Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea) {
					UltraToolbarsDockArea resBar = childCtrl as UltraToolbarsDockArea;
					if(resBar.ToolbarsManager!=null)
						LocalizeToolBars(resBar.ToolbarsManager);
				} else if(childCtrl is Infragistics.Win.UltraWinTabControl.UltraTabControl) {
					UltraTabControl resBar = childCtrl as UltraTabControl;
					LocalizeTabControl(resBar);
				}
				// The query uses the root control's type, not the parent's, so every nested
				// control must be described under the root's class element.
				string querry = MakeQuerry(chltCtrlType, chlCtrlName);
				Hashtable retHash = GetPropValues(querry);
				FieldInfo ctrlFild = controlType.GetField(chlCtrlName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
				foreach(DictionaryEntry de in retHash) {
					// Each key is a property name on the child's type and each value is a string,
					// so only string-typed properties can be set this way.
					PropertyInfo derPropInfo = chltCtrlType.GetProperty(de.Key as string);
					derPropInfo.SetValue(childCtrl,de.Value,null);
				}
				// Recursion comes after the child's own properties and covers nested containers;
				// the special controls handled above are also recursed into as ordinary controls.
				Localize(childCtrl);
			}
		}

		private void LocalizeTabControl(UltraTabControl tabControl) {
			foreach(UltraTab tab in tabControl.Tabs) {

				// Tabs are matched by their Index because UltraTab is in the index list.
				string querry = MakeQuerry(tab.GetType(), tab.Index.ToString());
				Hashtable retHash = GetPropValues(querry);
				foreach(DictionaryEntry de in retHash) {
					PropertyInfo derPropInfo = tab.GetType().GetProperty(de.Key as string);
					derPropInfo.SetValue(tab,de.Value as string,null);
				}
			}
		}

		private void LocalizeToolBars(UltraToolbarsManager manager) {
			foreach(ToolBase tool in manager.Tools) {
				string querry = MakeQuerry(tool.GetType(), tool.Index.ToString());
				Hashtable retHash = GetPropValues(querry);
				foreach(DictionaryEntry de in retHash) {
					// Tool properties are set on SharedProps, and a name with no matching property
					// there is skipped.
					PropertyInfo derPropInfo = tool.SharedProps.GetType().GetProperty(de.Key as string);
					if(derPropInfo!=null)
						derPropInfo.SetValue(tool.SharedProps,de.Value,null);
				}
			}
		}

		private void LocalizeListView(ListView lstView) {
			foreach(ListViewItem item in lstView.Items) {
				// List items are matched by position, so reordering items in the designer changes
				// which XML instance applies.
				string querry = MakeQuerry(item.GetType(), item.Index.ToString());
				Hashtable retHash = GetPropValues(querry);
				foreach(DictionaryEntry de in retHash) {
					PropertyInfo derPropInfo = item.GetType().GetProperty(de.Key as string);
					derPropInfo.SetValue(item,de.Value,null);
				}
			}

		}

		private bool IsControlWithIndex(Type controlType) {
			foreach(string typeName in this._controlsWithIndex) {
				if(controlType.FullName == typeName)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Определяет присутствует ли тип контрола в списке исключений.
		/// </summary>
		private bool IsControlInIgnoreList(Type controlType) {
			foreach(string typeName in this._ignoreLocalizationList) {
				if(controlType.FullName == typeName)
					return true;
			}
			return false;
		}

		private string MakeQuerry(Type controlType, string controlName) {
			string retVal=string.Empty;
			if(!IsControlWithIndex(controlType)) {				
				// For a Button named okButton on a root of type A.Form1 this gives
				// //locale/class[@type="A.Form1"]/control[@type="System.Windows.Forms.Button"]/instance[@name="okButton"];
				// indexed types use instance[@index="2"] instead.
				retVal = String.Format("//locale/class[@type=\"{0}\"]/control[@type=\"{1}\"]/instance[@name=\"{2}\"]",_mainCtrl.GetType().FullName,controlType.ToString(),controlName);
			} else {				
				retVal = String.Format("//locale/class[@type=\"{0}\"]/control[@type=\"{1}\"]/instance[@index=\"{2}\"]",_mainCtrl.GetType().FullName,controlType.ToString(),controlName);
			}
			return retVal;
		}

		private Hashtable GetPropValues(string querry) {
			Hashtable retVal = new Hashtable();
			// Uses the cached document directly, without the try and fallback that the GetString
			// methods use.
			XmlDocument locXmlDoc = this.InertnalXmlDoc;			
			XmlNodeList propDescrNodes = locXmlDoc.SelectNodes(querry);			
			foreach(XmlNode propDescrNode in propDescrNodes) {
				foreach(XmlNode propNode in propDescrNode.ChildNodes) {
					if(propNode is System.Xml.XmlComment)
						continue;
					// The first attribute of each property element names the property and the
					// second holds its value; a repeated name overwrites the earlier one through
					// the indexer, so Text=A followed by Text=B leaves B.
					string attain = propNode.Attributes[0].InnerText;
					string val = propNode.Attributes[1].InnerText;
					retVal [attain] = val;
				}
			}
			return retVal;
		}
		
	}
}
