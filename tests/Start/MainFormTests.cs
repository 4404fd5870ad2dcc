/*
 * Starts the main window in a new application domain whose config lists this test assembly as its
 * only module, and reports what the window built as an array of strings. RunInDomain writes the
 * temporary config and passes the 'used' flag into the domain. It then runs MakeMainForm there and
 * reads back 'result' before unloading the domain and deleting the file. SampleUsingAttribute on
 * the test module reads that flag, so the same assembly is either taken up or switched off. Static
 * state such as NavigationTestModule.Instance is per domain, so each case starts with none set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.GUI;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.GUI;
using Infragistics.Win.UltraWinToolbars;
using Rensatix.Windows.UI.Framework;
using Xunit;

namespace ALBEZO.Tests.Start
{
    /// <summary>
    /// ALBEZOMainForm made as the program makes it, from a config whose module list names this
    /// test assembly (its module, NavigationTestModule); each case runs in its own application domain
    /// with that config file.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void AUsedModuleGetsItsButtonToolsAndTheLoadedList()
        {
            string[] result = RunInDomain(true);
            // In order: the module's button, one module instance, the menu tool's caption, the
            // loaded modules, an empty skipped list, and the item type of the operation handed to
            // its import.
            Assert.Equal(new[] { "Test module", "1", "Sample tool", ConfiguredModule.TimeTracking.ToString(), "", ItemType.TimeLog.ToString() }, result);
        }

        [Fact]
        public void AModuleSwitchedOffIsSkipped()
        {
            // Switched off, there are no button texts and no instance; Instance stays null, so
            // only two values come back.
            Assert.Equal(new[] { "", "0" }, RunInDomain(false));
        }

        private static string[] RunInDomain(bool used)
        {
            string config = Path.Combine(Path.GetTempPath(), "albezo-main-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, string.Format(
                "<configuration><configSections><section name=\"RensatixConfig\" type=\"Rensatix.Windows.UI.Framework.FrameworkConfigSectionHanlder, Rensatix.Windows.UI.Framework\"/></configSections>" +
                "<RensatixConfig><modules><module url=\"{0}\"/></modules></RensatixConfig></configuration>", typeof(MainFormTests).Assembly.Location));
            // Shares the test folder for loading assemblies but reads the temporary config.
            AppDomain domain = AppDomain.CreateDomain("main form", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                // Must be set before DoCallBack, because SampleUsingAttribute unboxes it and fails
                // when it is missing.
                domain.SetData("used", used);
                domain.DoCallBack(MakeMainForm);
                return (string[])domain.GetData("result");
            }
            finally
            {
                // Runs even if the callback throws, so no domain or config file is left behind.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void MakeMainForm()
        {
            // Runs in the new domain; DoCallBack takes this static method, and the results come
            // back as a string array in domain data.
            using (ALBEZOMainForm form = new ALBEZOMainForm())
            {
                List<string> result = new List<string>();
                result.Add(string.Join(",", AllControls(form).OfType<Button>().Select(b => b.Text)));
                result.Add(Shell.NavigationManager.Modules.Cast<ModuleInfo>().Count(m => m.ModuleInstance != null).ToString());
                ALBEZO.Tests.Libraries.NavigationTestModule module = ALBEZO.Tests.Libraries.NavigationTestModule.Instance;
                if (module != null)
                {
                    // Strip items and their direct drop-down items are searched, so the caption is
                    // found either on the strip or under one menu.
                    result.Add(string.Join(",", AllControls(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                        .SelectMany(i => i is ToolStripDropDownItem ? ((ToolStripDropDownItem)i).DropDownItems.Cast<ToolStripItem>() : new[] { i })
                        .Where(i => i.Text == "Sample tool").Select(i => i.Text)));
                    result.Add(string.Join(",", module.Loaded));
                    result.Add(string.Join(",", module.Skiped));
                    result.Add(string.Join(",", module.Imported.Select(o => o.ItemType)));
                }
                AppDomain.CurrentDomain.SetData("result", result.ToArray());
            }
        }

        /// <summary>
        /// Depth first, each child before its own children; the parent itself is not yielded.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }
    }

    public class SampleUsingAttribute : ModuleFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            get { return (bool)AppDomain.CurrentDomain.GetData("used"); }
        }

        public override ConfiguredModule ConfiguredModule
        {
            get { return ConfiguredModule.TimeTracking; }
        }

        public override List<ConfiguredModule> DependentOnModules
        {
            get { return new List<ConfiguredModule>(); }
        }
    }
}

namespace ALBEZO.Tests.Libraries
{
    using ALBEZO.Tests.Start;

    /// <summary>
    /// This test assembly's module (ModuleInfo takes one module type per assembly), with the
    /// parts the main window joins.
    /// </summary>
    [SampleUsing]
    public partial class NavigationTestModule : IAddMenu, IModuleDependencyResolve
    {
        /// <summary>
        /// Static fields are per domain, so this is null unless the window made the module there.
        /// </summary>
        public static NavigationTestModule Instance;
        public List<ConfiguredModule> Loaded, Skiped;

        public NavigationTestModule()
        {
            Instance = this;
            ButtonTool tool = new ButtonTool("SampleTool");
            tool.SharedProps.Caption = "Sample tool";
            MenuToolItem = tool;
        }

        public ToolBase MenuToolItem { get; private set; }
        public ToolBase ToolBarItem { get { return null; } }
        public ToolBase[] AllItems { get { return new[] { MenuToolItem }; } }
        public Dictionary<string, ToolBase> ExtraMenuItems { get { return null; } }

        public void Resolve(List<ConfiguredModule> loadedModules, List<ConfiguredModule> skipedModules)
        {
            Loaded = loadedModules;
            Skiped = skipedModules;
        }
    }
}
