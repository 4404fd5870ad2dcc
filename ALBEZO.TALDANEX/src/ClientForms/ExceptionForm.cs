/*
 * Shows a fixed-size dialog describing a caught exception, collects the user's comments and email
 * address, and hands the report to ServerProcessing for submission. The constructor that takes an
 * ExceptionInfo fills the read-only description box. Submit validates the email field, hides the
 * input controls behind a status text box, copies the comments and email into that same
 * ExceptionInfo and starts processing. The ProcessingCompleted and ProcessingFailed handlers
 * rewrite the status text and rename Cancel to Finish. Both Cancel and form closing call
 * Cancelprocessing once a ServerProcessing object exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Diagnostics;

namespace ALBEZO.TALDANEX.ClientForms
{
	/// <summary>
	/// Summary description for ExceptionForm.
	/// </summary>
	/// 
	public class ExceptionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _txtErrorDescription;
		private System.Windows.Forms.TextBox _txtUserComments;
		/// <summary>
		/// Set only by the ExceptionInfo constructor. OnSubmitClicked writes into it, so a form
		/// built with the parameterless constructor leaves it null.
		/// </summary>
		private ALBEZO.TALDANEX.UIHelper.ExceptionInfo _exceptionInfo;
		private System.Windows.Forms.Button _btnSubmit;
		private System.Windows.Forms.Label _txtStatus;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label _txtComments;
		private System.Windows.Forms.Label lbEmail;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.ErrorProvider errNotifier;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Null until the first valid submit, which is why the cancel and closing handlers test it
		/// before cancelling.
		/// </summary>
		private ALBEZO.TALDANEX.UIHelper.ServerProcessing sp;
		static string GetString(string name)
		{
			// Looks up a localized string by name, keyed by this form's type.
			return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(ExceptionForm), name);
		}
		/// <summary>
		/// Created with the form but only configured and added to Controls on submit; the
		/// processing handlers then reuse it for their status messages.
		/// </summary>
		TextBox statusText = new TextBox();
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public ExceptionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Both exInfo and exInfo.Ex must be non-null, because both are dereferenced here.
		/// </summary>
		public ExceptionForm(ALBEZO.TALDANEX.UIHelper.ExceptionInfo exInfo)
		{
			InitializeComponent();

			_exceptionInfo = exInfo;

			// The exception type is argument 5 but appears second in the text, right after the
			// message.
			_txtErrorDescription.Text = String.Format("Message: {0}\r\nException: {5}\r\nSource :{1}\r\nStackTrace :{2}\r\nMethodname :{3}\r\nEnviroment:{4}\r\n",
				exInfo.Message,			
				exInfo.Source,	
				exInfo.StackTrace,
				exInfo.MethodName,	
				exInfo.Enviroment,
				exInfo.Ex.GetType().ToString());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExceptionForm));
			this.label1 = new System.Windows.Forms.Label();
			this._txtStatus = new System.Windows.Forms.Label();
			this._txtErrorDescription = new System.Windows.Forms.TextBox();
			this._btnSubmit = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._txtComments = new System.Windows.Forms.Label();
			this._txtUserComments = new System.Windows.Forms.TextBox();
			this.lbEmail = new System.Windows.Forms.Label();
			this.tbEmail = new System.Windows.Forms.TextBox();
			this.errNotifier = new System.Windows.Forms.ErrorProvider();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Error report";
			// 
			// _txtStatus
			// 
			this._txtStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._txtStatus.Location = new System.Drawing.Point(16, 40);
			this._txtStatus.Name = "_txtStatus";
			this._txtStatus.Size = new System.Drawing.Size(440, 48);
			this._txtStatus.TabIndex = 1;
			this._txtStatus.Text = "This application has experienced a problem.  If you would like to submit this information directly to the application developer please click the submit button below.";
			// 
			// _txtErrorDescription
			// 
			this._txtErrorDescription.Location = new System.Drawing.Point(16, 96);
			this._txtErrorDescription.Multiline = true;
			this._txtErrorDescription.Name = "_txtErrorDescription";
			this._txtErrorDescription.ReadOnly = true;
			this._txtErrorDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._txtErrorDescription.Size = new System.Drawing.Size(440, 136);
			this._txtErrorDescription.TabIndex = 2;
			this._txtErrorDescription.Text = "";
			// 
			// _btnSubmit
			// 
			this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSubmit.Location = new System.Drawing.Point(120, 472);
			this._btnSubmit.Name = "_btnSubmit";
			this._btnSubmit.TabIndex = 3;
			this._btnSubmit.Text = "Submit";
			this._btnSubmit.Click += new System.EventHandler(this.OnSubmitClicked);
			// 
			// _btnCancel
			// 
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(256, 472);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _txtComments
			// 
			this._txtComments.Location = new System.Drawing.Point(16, 248);
			this._txtComments.Name = "_txtComments";
			this._txtComments.Size = new System.Drawing.Size(144, 23);
			this._txtComments.TabIndex = 5;
			this._txtComments.Text = "Please add your comments:";
			// 
			// _txtUserComments
			// 
			this._txtUserComments.Location = new System.Drawing.Point(16, 280);
			this._txtUserComments.Multiline = true;
			this._txtUserComments.Name = "_txtUserComments";
			this._txtUserComments.Size = new System.Drawing.Size(440, 112);
			this._txtUserComments.TabIndex = 6;
			this._txtUserComments.Text = "";
			// 
			// lbEmail
			// 
			this.lbEmail.Location = new System.Drawing.Point(16, 400);
			this.lbEmail.Name = "lbEmail";
			this.lbEmail.TabIndex = 7;
			this.lbEmail.Text = "Email:";
			this.lbEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEmail
			// 
			this.tbEmail.Location = new System.Drawing.Point(16, 424);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(440, 20);
			this.tbEmail.TabIndex = 8;
			this.tbEmail.Text = "";
			// 
			// errNotifier
			// 
			this.errNotifier.ContainerControl = this;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(376, 472);
			this.button1.Name = "button1";
			this.button1.TabIndex = 9;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ExceptionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 511);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tbEmail);
			this.Controls.Add(this._txtUserComments);
			this.Controls.Add(this._txtErrorDescription);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbEmail);
			this.Controls.Add(this._txtComments);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnSubmit);
			this.Controls.Add(this._txtStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "ALBEZO Exception Form";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ExceptionForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		
		private void OnSubmitClicked(object sender, System.EventArgs e)
		{
			// An invalid email leaves the form unchanged apart from the error icon and the message
			// box.
			if (ValidateField(tbEmail))
			{
				_btnSubmit.Enabled=false;
				_txtErrorDescription.Visible = false;
				_txtStatus.Visible = false;
				_txtComments.Visible = false;
				_txtUserComments.Visible = false;
				tbEmail.Visible  = false;
				lbEmail.Visible = false;
				statusText.Multiline= true;
				statusText.BorderStyle=System.Windows.Forms.BorderStyle.None;
				statusText.ReadOnly=true;
				statusText.TabStop = false;
				statusText.BackColor=System.Drawing.Color.White;
				statusText.Font = new System.Drawing.Font("Tahoma", (float)8.75, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));			
				statusText.Name="statusText";
				statusText.Text = "Your error report is being submitted.  This may take a few moments.";
				System.Drawing.Graphics graph= this.CreateGraphics();
				// The text is measured wrapped at 300 pixels, then 80 is added to its height. For
				// example, a measured height of 28 gives a Height of 108, and in a form 540 high
				// the Y position is (540 - 108) / 2 - 20 = 196.
				System.Drawing.SizeF statustextSize=graph.MeasureString(statusText.Text,statusText.Font,300);  
				statusText.Width = 420;
				statusText.Height = System.Convert.ToInt32(statustextSize.Height) + 80;
				statusText.Location = new System.Drawing.Point(25, (this.Height-statusText.Height)/2 - 20 );
				this.Controls.Add(statusText);
				_btnSubmit.Enabled = false;
				_btnCancel.Enabled = false;
	
				//Set the user comments in the exceptioninfo
				_exceptionInfo.UserComments = _txtUserComments.Text;
				_exceptionInfo.Email = tbEmail.Text;
				
				//Create submit exceptionserverprocessing obj
				sp = new ALBEZO.TALDANEX.UIHelper.ServerProcessing(_exceptionInfo);
				//set the delegates
				sp.ProcessingCompleted +=new UIHelper.ServerProcessing.ProcessingCompletedEventHandler(OnProcessingCompleted);
				sp.ProcessingFailed +=new ALBEZO.TALDANEX.UIHelper.ServerProcessing.ProcessingFailedEventHandler(OnProcessingFailed);

				
				sp.HandleProcessing();
			}	
		}

		private void OnProcessingFailed(object sender, ALBEZO.TALDANEX.UIHelper.ProcessingFailedEvent args)
		{
			
			// The text starts as the event message and has the failure detail appended. A web
			// service exception, however, replaces the whole text with its own message.
			statusText.Text =args.Message;
			
			if (args.FailureInformation != null)
			{
				statusText.Text += args.FailureInformation.Message;
				if (args.FailureInformation.WebServiceException != null)
					statusText.Text =args.FailureInformation.WebServiceException.Message;									
			}		

			// Resized with the same rule as in OnSubmitClicked, because the new message may wrap
			// to a different number of lines.
			System.Drawing.Graphics graph= this.CreateGraphics();
			System.Drawing.SizeF statustextSize=graph.MeasureString(statusText.Text,statusText.Font,300);  
			statusText.Width = 420;
			statusText.Height = System.Convert.ToInt32(statustextSize.Height) + 80;
			statusText.Location = new System.Drawing.Point(25, (this.Height-statusText.Height)/2 - 20 );			

			// Renaming the button to Finish sends _btnCancel_Click into its plain close branch.
			_btnCancel.Text = "Finish";
			_btnCancel.Enabled = true;
			_btnSubmit.Enabled = false;						
		}

		private void OnProcessingCompleted(object sender, ALBEZO.TALDANEX.UIHelper.ProcessingCompletedEvent args)
		{
			try 
			{
				statusText.Text  = args.Message;
				_btnCancel.Text = "Finish";
				_btnCancel.Enabled = true;
				_btnSubmit.Enabled = false;						
			}
			catch(Exception ex )
			{
				// Any exception while updating the controls is caught so it does not leave the
				// event handler; its message is kept only in a local.
				string ss = ex.Message;
			}

		}


		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// Case-insensitive match on the button caption, which both processing handlers set to
			// Finish.
			if (string.Compare(_btnCancel.Text,"Finish",true) == 0)
			{
				Close();				
			}
			else
			{
				if (sp != null)
					sp.Cancelprocessing();

				// Close raises Closing, so ExceptionForm_Closing also calls Cancelprocessing when
				// sp is set.
				Close();
			}
		}

		/// <summary>
		/// Runs on every close, including from the title bar, so processing started by Submit is
		/// cancelled however the form is dismissed.
		/// </summary>
		private void ExceptionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (sp != null)
			{
				sp.Cancelprocessing();
			}
		}


		private bool ValidateField(System.Windows.Forms.Control control)
		{
			
			FormValidator.ControlValidator validator;
			bool validated = true;

			// The control is chosen by its Name, case-insensitively. tbEmail gets the email check
			// plus a localized message box on failure; any other control gets only the non-empty
			// check.
			if (string.Compare(control.Name,"tbEmail",true) == 0)
			{
				validator = new FormValidator.ControlValidator(FormValidator.Isemailvalidator);
				validated =  FormValidator.Fieldisvalid(this.errNotifier,control,"Required Field",validator);
				if (validated == false)
				{
					MessageBox.Show(GetString("emailRequired"));
				}

			}
			else
			{
				validator = new FormValidator.ControlValidator(FormValidator.Hastextvalidator);
				validated =  FormValidator.Fieldisvalid(this.errNotifier,control,"Required Field",validator);	
			}
			return validated;

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// button1 is hidden, so this runs only if the button is made visible. It asks to
			// attach a debugger.
			Debugger.Launch();
		}

	}
}
