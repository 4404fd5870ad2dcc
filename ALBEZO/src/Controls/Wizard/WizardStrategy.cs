using System.Windows.Forms;

namespace ALBEZO.Controls.Wizard
{
  public abstract class WizardStrategy
  {
	  protected AdvancedWizard advWizard = null;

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
	  /// Chooses navigation behaviour by design mode and binds the given wizard to it.
	  /// </summary>
	  public static WizardStrategy CreateWizardStrategy(bool designMode, AdvancedWizard wizard)
	  {
		  // Each strategy instance keeps its own wizard.
		  WizardStrategy strategy;

		  if (designMode)
		  {
			  strategy = new DesignWizardStrategy();
		  }
		  else
		  {
			  strategy = new RuntimeWizardStrategy();
		  }

		  strategy.advWizard = wizard;
		  return strategy;


	  }
  }
}
