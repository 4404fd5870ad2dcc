using System;


using System.Drawing;


using System.Windows.Forms;

using System.ComponentModel;



namespace Rensatix.Windows.UI.Framework

{
	/// <summary>

	/// The base class for all major forms.

	/// </summary>

	public class Shell : System.Windows.Forms.Form

	{
		///////////////////////////////////////////////////////////////////////////

		//

		// Public member variables

		//

		///////////////////////////////////////////////////////////////////////////



		/// <summary>

		/// Navigation Manager. Handles multiple views.

		/// </summary>

		public static NavigationManager	NavigationManager;



		/// <summary>

		/// View Manager. Handles views.

		/// </summary>

		public static ViewManager		ViewManager;





		///////////////////////////////////////////////////////////////////////////

		//

		// Private member variables

		//

		///////////////////////////////////////////////////////////////////////////



		/// <summary>

		/// Singleton instance variable

		/// </summary>

		private static Shell			_instance;



        /// <summary>

        /// status of using the key input hook

        /// </summary>

        private static bool             isKeyHookNeeded;





		///////////////////////////////////////////////////////////////////////////

		//

		// Static initialization

		//

		///////////////////////////////////////////////////////////////////////////

        static Shell()

		{

            // This assignment is repeated below. Both set the hook off until a caller enables it
            // through IsKeyHookNeeded.
            isKeyHookNeeded = false;



            // initializing modules for uimodel

            isKeyHookNeeded        = false;

            // The singleton is created eagerly on first use of the type. Any later Shell
            // construction, such as a derived main form, overwrites _instance.
            _instance              = null;



            // autonomous to create singleton shell-instance

            if (_instance == null)

            	_instance = new Shell();

			

			// Both managers start null and must be assigned by the application before they are
			// used.
			ViewManager		= null;

			NavigationManager = null;

		}





		///////////////////////////////////////////////////////////////////////////

		//

		// Constructors, Destructors, Initializing

		//

		///////////////////////////////////////////////////////////////////////////



		public Shell()

		{

			//

			// Required for Win32 Application

			//

			InitializeComponent();



			//

			// Events

			//

			this.Resize		+= new EventHandler(OnResize);



			//

			// Shell singleton instance

			//

			_instance       = this;

		}



		/// <summary>

		/// Required method for Designer support.

		/// </summary>

		private void InitializeComponent()

		{

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			this.ClientSize = new System.Drawing.Size(432, 366);

			this.Name = "Shell";

		}





		///////////////////////////////////////////////////////////////////////////

		//

		// Public properties

		//

		///////////////////////////////////////////////////////////////////////////



		/// <summary>

		/// It returns a static instance of the shell(the main window)

		/// </summary>

		static public Shell Instance

		{

			// This returns the most recently constructed Shell, not necessarily the first one.
			get{return(_instance);}

		}



		/// <summary>

		/// Returns or sets if the keyinput hook is needed(turn fine to the key input)

		/// </summary>

		static public bool IsKeyHookNeeded

		{

			set{isKeyHookNeeded = value;}

			get{return isKeyHookNeeded;}

		}





		///////////////////////////////////////////////////////////////////////////

		//

		//	Public methods

		//

		///////////////////////////////////////////////////////////////////////////



		/// <summary>

		/// Receives key input autonomous

		/// </summary>

		public virtual void KeyDown(System.Windows.Forms.KeyEventArgs e)

		{

		}



		/// <summary>
		/// This is wired to Resize in the constructor. Subclasses override it to react to size
		/// changes.
		/// </summary>
		public virtual void OnResize(object sender, EventArgs e)

		{

			

		}



		/// <summary>

		/// It becames called when the system received key input autonmous

		/// </summary>

		static public void SKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)

		{

			// Key input is forwarded to the current singleton's virtual KeyDown. It is ignored
			// when no shell exists.
			if(_instance != null)

			_instance.KeyDown(e);

		}

	}

}
