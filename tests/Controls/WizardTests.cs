/*
 * Builds an AdvancedWizard with two pages inside a shown Form and finds its Next button by its
 * text inside the wizard's single FlowLayoutPanel. It then clicks the button twice, first with the
 * Next handler refusing the page change and then with it allowing the change.
 */
using System.Linq;
using System.Windows.Forms;
using ALBEZO.Controls.Wizard;
using Xunit;

namespace ALBEZO.Tests.Controls
{
    /// <summary>
    /// The wizard's Next button asks its Next handlers before it shows the next page.
    /// </summary>
    public class WizardTests
    {
        [Fact]
        public void NextRefusedByTheHandlerKeepsThePage()
        {
            using (Form form = new Form())
            {
                AdvancedWizard wizard = new AdvancedWizard();
                wizard.WizardPages.Add(new WizardPage());
                wizard.WizardPages.Add(new WizardPage());
                foreach (WizardPage page in wizard.WizardPages)
                    wizard.Controls.Add(page);
                // The button text is set so the lookup below can find the button by it.
                wizard.NextButtonText = "Next";
                form.Controls.Add(wizard);
                bool allow = false;
                WizardEventArgs asked = null;
                // The handler keeps the event arguments it received and sets AllowPageChange from
                // allow, which is read again on each click.
                wizard.Next += delegate(object sender, WizardEventArgs e) { asked = e; e.AllowPageChange = allow; };
                form.Show();
                Button next = wizard.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Next");

                next.PerformClick();
                // The refused click still reports a move from page 0 to page 1, but the wizard
                // stays on page 0.
                Assert.Equal(0, asked.CurrentTabIndex);
                Assert.Equal(1, asked.NewTabIndex);
                Assert.Equal(0, wizard.CurrentIndex);

                allow = true;
                next.PerformClick();
                Assert.Equal(1, wizard.CurrentIndex);
            }
        }
    }
}
