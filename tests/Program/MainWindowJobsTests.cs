using System;
using System.IO;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using MainSettings = ALBEZO.Common.Properties.MainSettings;
using ALBEZO.GUI;
using Xunit;

namespace ALBEZO.Tests.Program
{
    /// <summary>
    /// The tray context with its main window, made as the program makes it (in an application
    /// domain whose config lists no module).
    /// </summary>
    public class MainWindowJobsTests
    {
        /// <summary>
        /// The tray's "Hide when minimized" is kept in the settings. (Minimizing itself needs a
        /// window manager, which Xvfb lacks: Mono's window stays Normal there.)
        /// </summary>
        [Fact]
        public void HideWhenMinimizedSetFromTheTrayIsSaved()
        {
            Assert.Equal(new[] { "True", "True" }, RunInDomain(ToggleHideFromTheTray));
        }

        /// <summary>
        /// Show Timer reaches the WPF timer window, which Mono cannot load.
        /// </summary>
        [Fact]
        public void ShowMultiTimerOpensTheTimerWindow()
        {
            Assert.Contains("PresentationFramework", RunInDomain(ShowMultiTimer)[0]);
        }

        private static void ToggleHideFromTheTray()
        {
            LogHelper.BoolSwitch = new System.Diagnostics.BooleanSwitch("albezoSwitch", "as the Launcher sets it");
            MainSettings.Default.IsHideThenMinimazed = false;
            ALBEZOContext context = ALBEZOContext.Instance;
            MenuItem item = (MenuItem)typeof(ALBEZOContext).GetField("_HideThenMinimazedContextMenuItem",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(context);
            item.PerformClick();
            MainSettings.Default.Reload();
            AppDomain.CurrentDomain.SetData("result", new[] { item.Checked.ToString(), MainSettings.Default.IsHideThenMinimazed.ToString() });
            MainSettings.Default.IsHideThenMinimazed = false;
            MainSettings.Default.Save();
            context.MainForm.Close();
        }

        private static void ShowMultiTimer()
        {
            using (ALBEZOMainForm form = new ALBEZOMainForm())
            {
                string message = "not reached";
                try
                {
                    GUIHelper.Manager.Commands[Actions.ShowMultiTimer.ToString()].Execute();
                }
                catch (Exception e)
                {
                    message = e.ToString();
                }
                AppDomain.CurrentDomain.SetData("result", new[] { message });
            }
        }

        /// <summary>Runs the job where the config lists the modules given (module elements).</summary>
        internal static string[] RunInDomain(CrossAppDomainDelegate job, string modules = "")
        {
            string config = Path.Combine(Path.GetTempPath(), "albezo-program-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config,
                "<configuration><configSections><section name=\"RensatixConfig\" type=\"Rensatix.Windows.UI.Framework.FrameworkConfigSectionHanlder, Rensatix.Windows.UI.Framework\"/></configSections>" +
                "<RensatixConfig><modules>" + modules + "</modules></RensatixConfig></configuration>");
            AppDomain domain = AppDomain.CreateDomain("main window", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                domain.DoCallBack(job);
                return (string[])domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }
}
