/*
 * Collects optional name and e-mail plus required feedback text, then sends them to the server as
 * a FeedbackInfo through ServerProcessing on a worker thread. On submit the input controls are
 * hidden and a borderless status box takes their place. The completion and failure handlers
 * rewrite that box, resize it and turn Cancel into an enabled Finish button. Closing the form by
 * any route calls Cancelprocessing once a submission exists, and OnLoad translates the texts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace ALBEZO.TALDANEX.ClientForms
{
	/// <summary>
	/// Summary description for FeedbackForm.
	/// </summary>
	public class FeedbackForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox _txtFirstName;
		private System.Windows.Forms.TextBox _txtLastName;
		private System.Windows.Forms.TextBox _txtEmail;
		private System.Windows.Forms.TextBox _txtFeedback;
		private System.Windows.Forms.ErrorProvider errNotifier;
		private System.Windows.Forms.Button _btnSubmit;
		/// <summary>
		/// Stays null until a valid submit, so FeedbackForm_Closing cancels only after a request
		/// has been started.
		/// </summary>
		private ALBEZO.TALDANEX.UIHelper.ServerProcessing _sp;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label _lblMainInfo;
		private System.Windows.Forms.Label _lblPrivacyInfo;
		/// <summary>
		/// Created with the form but added to Controls only on submit. The submit code and both
		/// result handlers rewrite and resize this same instance.
		/// </summary>
		private TextBox statusText = new TextBox();
		private System.Windows.Forms.Label _lblFirstName;
		private System.Windows.Forms.Label _lblLastName;
		private System.Windows.Forms.Label _lblEmail;
		private System.Windows.Forms.Label _lblFeedback;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FeedbackForm() : base()
		{		
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

		/// <summary>
		/// The validator is chosen by control Name, so renaming _txtEmail switches it to the
		/// non-empty check. For that check, whitespace-only text fails.
		/// </summary>
		private bool ValidateField(System.Windows.Forms.Control control)
		{
			
			FormValidator.ControlValidator validator;
			
			if (string.Compare(control.Name,"_txtEmail",true) == 0)
			{
				validator = new FormValidator.ControlValidator(FormValidator.Isemailvalidator);
			}
			else
			{
				validator = new FormValidator.ControlValidator(FormValidator.Hastextvalidator);
			}			
			// The shared error provider and the "Required Field" text go to Fieldisvalid along
			// with the chosen check, and its result is returned unchanged.
			return FormValidator.Fieldisvalid(this.errNotifier,control,"Required Field",validator);	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// errNotifier was created with this.components, so disposing components also releases
			// the error provider.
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedbackForm));
			this._txtFirstName = new System.Windows.Forms.TextBox();
			this._txtLastName = new System.Windows.Forms.TextBox();
			this._txtFeedback = new System.Windows.Forms.TextBox();
			this._lblFirstName = new System.Windows.Forms.Label();
			this._lblLastName = new System.Windows.Forms.Label();
			this._txtEmail = new System.Windows.Forms.TextBox();
			this._lblEmail = new System.Windows.Forms.Label();
			this._lblFeedback = new System.Windows.Forms.Label();
			this._btnSubmit = new System.Windows.Forms.Button();
			this.errNotifier = new System.Windows.Forms.ErrorProvider(this.components);
			this._btnCancel = new System.Windows.Forms.Button();
			this._lblMainInfo = new System.Windows.Forms.Label();
			this._lblPrivacyInfo = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errNotifier)).BeginInit();
			this.SuspendLayout();
			// 
			// _txtFirstName
			// 
			this._txtFirstName.Location = new System.Drawing.Point(16, 120);
			this._txtFirstName.Name = "_txtFirstName";
			this._txtFirstName.Size = new System.Drawing.Size(184, 21);
			this._txtFirstName.TabIndex = 0;
			// 
			// _txtLastName
			// 
			this._txtLastName.Location = new System.Drawing.Point(240, 120);
			this._txtLastName.Name = "_txtLastName";
			this._txtLastName.Size = new System.Drawing.Size(192, 21);
			this._txtLastName.TabIndex = 1;
			// 
			// _txtFeedback
			// 
			this._txtFeedback.Location = new System.Drawing.Point(16, 248);
			this._txtFeedback.Multiline = true;
			this._txtFeedback.Name = "_txtFeedback";
			this._txtFeedback.Size = new System.Drawing.Size(416, 128);
			this._txtFeedback.TabIndex = 3;
			// 
			// _lblFirstName
			// 
			this._lblFirstName.AutoSize = true;
			this._lblFirstName.Location = new System.Drawing.Point(16, 96);
			this._lblFirstName.Name = "_lblFirstName";
			this._lblFirstName.Size = new System.Drawing.Size(61, 13);
			this._lblFirstName.TabIndex = 3;
			this._lblFirstName.Text = "First name:";
			// 
			// _lblLastName
			// 
			this._lblLastName.AutoSize = true;
			this._lblLastName.Location = new System.Drawing.Point(240, 96);
			this._lblLastName.Name = "_lblLastName";
			this._lblLastName.Size = new System.Drawing.Size(60, 13);
			this._lblLastName.TabIndex = 4;
			this._lblLastName.Text = "Last name:";
			// 
			// _txtEmail
			// 
			this._txtEmail.Location = new System.Drawing.Point(16, 184);
			this._txtEmail.Name = "_txtEmail";
			this._txtEmail.Size = new System.Drawing.Size(184, 21);
			this._txtEmail.TabIndex = 2;
			// 
			// _lblEmail
			// 
			this._lblEmail.AutoSize = true;
			this._lblEmail.Location = new System.Drawing.Point(16, 160);
			this._lblEmail.Name = "_lblEmail";
			this._lblEmail.Size = new System.Drawing.Size(39, 13);
			this._lblEmail.TabIndex = 6;
			this._lblEmail.Text = "E-mail:";
			// 
			// _lblFeedback
			// 
			this._lblFeedback.AutoSize = true;
			this._lblFeedback.Location = new System.Drawing.Point(16, 224);
			this._lblFeedback.Name = "_lblFeedback";
			this._lblFeedback.Size = new System.Drawing.Size(78, 13);
			this._lblFeedback.TabIndex = 7;
			this._lblFeedback.Text = "Your Feedback";
			// 
			// _btnSubmit
			// 
			this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSubmit.Location = new System.Drawing.Point(256, 392);
			this._btnSubmit.Name = "_btnSubmit";
			this._btnSubmit.Size = new System.Drawing.Size(80, 23);
			this._btnSubmit.TabIndex = 4;
			this._btnSubmit.Text = "Submit";
			this._btnSubmit.Click += new System.EventHandler(this.OnSubmitClick);
			// 
			// errNotifier
			// 
			this.errNotifier.ContainerControl = this;
			// 
			// _btnCancel
			// 
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(344, 392);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 23);
			this._btnCancel.TabIndex = 9;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _lblMainInfo
			// 
			this._lblMainInfo.Location = new System.Drawing.Point(32, 16);
			this._lblMainInfo.Name = "_lblMainInfo";
			this._lblMainInfo.Size = new System.Drawing.Size(376, 32);
			this._lblMainInfo.TabIndex = 10;
			this._lblMainInfo.Text = "If you have an idea how to improve Easy Time Tracking or would like to suggest a new feature, please fill out the following form.";
			// 
			// _lblPrivacyInfo
			// 
			this._lblPrivacyInfo.Location = new System.Drawing.Point(32, 48);
			this._lblPrivacyInfo.Name = "_lblPrivacyInfo";
			this._lblPrivacyInfo.Size = new System.Drawing.Size(376, 32);
			this._lblPrivacyInfo.TabIndex = 11;
			this._lblPrivacyInfo.Text = "Your information including the e-mail address will be kept private and won\'t be u" +
				"sed by or sold to any other party.";
			// 
			// FeedbackForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(448, 430);
			this.Controls.Add(this._lblPrivacyInfo);
			this.Controls.Add(this._lblMainInfo);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnSubmit);
			this.Controls.Add(this._lblFeedback);
			this.Controls.Add(this._lblEmail);
			this.Controls.Add(this._txtEmail);
			this.Controls.Add(this._lblLastName);
			this.Controls.Add(this._lblFirstName);
			this.Controls.Add(this._txtFeedback);
			this.Controls.Add(this._txtLastName);
			this.Controls.Add(this._txtFirstName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FeedbackForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ALBEZO Feedback Form";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FeedbackForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.errNotifier)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void OnSubmitClick(object sender, System.EventArgs e)
		{			
			_btnCancel.Enabled = false;
			
			ValidateField(_txtFeedback);
			// Only the feedback text is required. Name and e-mail may be left empty.
			if (ValidateField(_txtFeedback))
			{
				// The inputs are hidden, not removed, so their Text is still read below when
				// FeedbackInfo is built.
				_txtFirstName.Visible = false;
				_txtLastName.Visible = false;
				_txtEmail.Visible = false;
				_lblFirstName.Visible = false;
				_lblLastName.Visible = false;
				_lblEmail.Visible = false;
				_lblFeedback.Visible  = false;
				_txtFeedback.Visible = false;
				
				statusText.Multiline= true;
				statusText.BorderStyle=System.Windows.Forms.BorderStyle.None;
				statusText.ReadOnly=true;
				statusText.TabStop = false;
				// Matching the form background makes the borderless read-only box read as a label.
				statusText.BackColor=this.BackColor;
				statusText.Font = new System.Drawing.Font("Tahoma", (float)8.75, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));			
				statusText.Name="statusText";
				statusText.Text = GetString("FeedbackInProcess");
				// The height is the text measured at a 300-pixel wrap width plus 50. The box is
				// centred on the form height and raised 20 pixels.
				System.Drawing.Graphics graph= this.CreateGraphics();
				// Example: a measured height of 28.6 rounds to 29, giving a box height of 79. With
				// a form Height of 457, Y = (457 - 79) / 2 - 20 = 169, using integer division.
				System.Drawing.SizeF statustextSize=graph.MeasureString(statusText.Text,statusText.Font,300);  
				statusText.Width = 350;
				statusText.Height = System.Convert.ToInt32(statustextSize.Height) + 50;
				statusText.Location = new System.Drawing.Point(25, (this.Height-statusText.Height)/2 - 20 );
				_btnSubmit.Enabled = false;
				// The box is added after its size and position are set, so it first appears
				// already laid out.
				this.Controls.Add(statusText);
				_btnSubmit.Enabled = false;
				//Submit the feedback
				UIHelper.FeedbackInfo feedBackInfo = new UIHelper.FeedbackInfo(Common.ApplicationInfo.ALBEZO,_txtEmail.Text,_txtFirstName.Text,_txtLastName.Text,_txtFeedback.Text);
		
				// The event handlers are attached before the thread starts, so any event
				// HandleProcessing raises reaches them.
				_sp =new UIHelper.ServerProcessing(feedBackInfo);
				
				_sp.ProcessingCompleted +=new ALBEZO.TALDANEX.UIHelper.ServerProcessing.ProcessingCompletedEventHandler(OnFeedBackCompleted);
				_sp.ProcessingFailed +=new ALBEZO.TALDANEX.UIHelper.ServerProcessing.ProcessingFailedEventHandler(OnFeedBackFailed);

				// HandleProcessing runs on a new thread, so this click handler returns before the
				// service answers.
				System.Threading.ThreadStart workProcess = new System.Threading.ThreadStart(_sp.HandleProcessing);
				System.Threading.Thread thread = new System.Threading.Thread(workProcess);
				// The thread is not kept, so the form cannot join it. Cancelprocessing on close is
				// the only way it reaches the work.
				thread.Start();
			}
		}
		
		/// <summary>
		/// Looks up the string by form instance, unlike the type-based lookup in ExceptionForm.
		/// </summary>
		private string GetString(string name)
		{
			return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(this,name);
		}		
		/// <summary>
		/// Example: with a failure-information message and no web-service exception, the text is
		/// the localized prefix, a newline, " Inner error : ", args.Message, and then that message
		/// appended directly.
		/// </summary>
		private void OnFeedBackFailed(object sender, ALBEZO.TALDANEX.UIHelper.ProcessingFailedEvent args)
		{
			// A web-service exception message replaces the whole text, including the localized
			// prefix and the inner error.
			statusText.Text  = GetString("FeedbackFailedMsg")+Environment.NewLine+ " Inner error : "+args.Message;
			if (args.FailureInformation != null)
			{
				statusText.Text += args.FailureInformation.Message;
				if (args.FailureInformation.WebServiceException != null)
					statusText.Text =args.FailureInformation.WebServiceException.Message;
				
			}		
			
			// Layout errors are swallowed so the finally block still turns Cancel into an enabled
			// Finish button.
			try
			{
				System.Drawing.Graphics graph= this.CreateGraphics();
				System.Drawing.SizeF statustextSize=graph.MeasureString(statusText.Text,statusText.Font,300);  
				statusText.Width = 350;
				statusText.Height = System.Convert.ToInt32(statustextSize.Height) + 50;
				statusText.Location = new System.Drawing.Point(25, (this.Height-statusText.Height)/2 - 20 );
				
			}catch {}
			finally
			{
				// Runs even when measuring fails, so the user always gets an enabled way out.
				_btnCancel.Text = "Finish";
				_btnCancel.Enabled = true;
				_btnSubmit.Enabled = false;						
			}
		}
		
		/// <summary>
		/// Places the box at x 30, where the submit and failure paths use 25. Unlike the failure
		/// path, it has no guard around the layout code.
		/// </summary>
		private void OnFeedBackCompleted(object sender, ALBEZO.TALDANEX.UIHelper.ProcessingCompletedEvent args)
		{
			statusText.Text  = args.Message;
			
			System.Drawing.Graphics graph= this.CreateGraphics();
			System.Drawing.SizeF statustextSize=graph.MeasureString(statusText.Text,statusText.Font,300);  
			statusText.Width = 350;
			statusText.Height = System.Convert.ToInt32(statustextSize.Height) + 50;
			statusText.Location = new System.Drawing.Point(30, (this.Height-statusText.Height)/2 - 20 );
			
			_btnSubmit.Enabled = false;
			_btnCancel.Enabled = true;
			_btnCancel.Text = "Finish";
			_btnSubmit.Focus();
		}
		
		/// <summary>
		/// Called on every close, including after completion or failure, so Cancelprocessing must
		/// be harmless then.
		/// </summary>
		private void FeedbackForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_sp != null)
			{
				_sp.Cancelprocessing();
			}
		}



		/// <summary>
		/// Close raises Closing, and FeedbackForm_Closing cancels any running submission. Clicking
		/// Cancel and clicking Finish therefore end up on the same path.
		/// </summary>
		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			
			Close();

		}

		/// <summary>
		/// Translates the texts after InitializeComponent has set the defaults.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			ALBEZO.Localization.Globalizator globalizator = new ALBEZO.Localization.Globalizator();
			globalizator.Translate(this);
		}
	
		/// <summary>
		/// Shows the form modally and returns only after it closes.
		/// </summary>
		public  void ShowForm()
		{
			ShowDialog();		
		}

		/// <summary>
		/// ProgressClient.ProgressDelegate is typed with this delegate.
		/// </summary>
		public  delegate void UpdateDelegate();
	}

}
