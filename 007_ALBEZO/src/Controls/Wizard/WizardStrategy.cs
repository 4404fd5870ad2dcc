using System.Windows.Forms;

namespace ALBEZO.Controls.Wizard
{
  public abstract class WizardStrategy
  {
	  protected static AdvancedWizard advWizard = null;

	  public abstract void Loading();
	  public abstract void SetButtonStates();
	  public abstract void Cancel();
	  public abstract void Help();
	  public abstract void Finish();
	  public abstract void Next(System.ComponentModel.Design.ISelectionService selection);
	  public abstract void Back(System.ComponentModel.Design.ISelectionService selection);
	  public abstract void GoToPage(int pageIndex);
	  public abstract void GoToPage(WizardPage page);

	  /// <summary>
	  /// Chooses navigation behaviour by design mode and rebinds the shared wizard.
	  /// </summary>
	  public static WizardStrategy CreateWizardStrategy(bool designMode, AdvancedWizard wizard)
	  {
		  // This is a static field, so every strategy instance sees the wizard from the most
		  // recent call.
		  advWizard = wizard;

		  if (designMode)
		  {
			  return new DesignWizardStrategy();
		  }
		  else
		  {
			  return new RuntimeWizardStrategy();
		  }


	  }
  }
}
