using System;
using System.Drawing;
using Microsoft.Win32;


namespace Microsoft.InternetExplorer.ActiveX
{
    /// <summary>
    /// Fired when the privacy impacted state changes.
    /// </summary>
    public class PrivacyImpactedStateChangeEventArgs
    {
        /// <summary>
        /// If this event is received after the DocumentComplete event, this property is true when the content may have been impacted by privacy and false otherwise.  
        /// If the event is being fired before the DocumentComplete event, this property is true when content has been impacted by privacy and false when there are no privacy impacts. 
        /// </summary>
        public bool Impacted;

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.InternetExplorer.ActiveX.PrivacyImpactedStateChangeEventArgs"/> class.
        /// </summary>
        public PrivacyImpactedStateChangeEventArgs(bool impacted)
        {
            // The meaning of Impacted depends on whether the event arrives before or after
            // DocumentComplete, so a handler needs to track that order to read the flag correctly.
            Impacted = impacted;
        }
    }

    /// <summary>
    /// Fired when the page status of a document is updated.
    /// </summary>
    public class UpdatePageStatusEventArgs
    {
        /// <summary>
        /// The object whose page status was updated.
        /// </summary>
        public object Disp;
        
        /// <summary>
        /// Page number. A Long value that specifies the current page number. This number is one-based, not zero-based, so the first page is 1.
        /// <para>When a document is intially shown, or when the pages are completely updated as a result of downloading, this value is 0.</para>
        /// </summary>
        public object Page;

        /// <summary>
        /// Download complete status.  Set to False if the pages are still being downloaded, and TRUE when the download operation is complete.
        /// </summary>
        public object Done;

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.InternetExplorer.ActiveX.UpdatePageStatusEventArgs"/> class.
        /// </summary>
        public UpdatePageStatusEventArgs(object pDisp, object nPage, object fDone)
        {
            // All three values are kept as object, with no conversion or checking, so handlers
            // must test the runtime type of Page and Done before casting; a direct cast to int or
            // bool throws when the boxed type differs.
            Disp = pDisp;
            // Page is one-based for real pages, so a value of 0 is not the first page but means
            // the document was just shown or fully refreshed.
            Page = nPage;
            Done = fDone;
        }
    }

    /// <summary>
    /// Fired to indicate a change in the state of the security lock icon.
    /// </summary>
    public class SetSecureLockIconEventArgs
    {
        /// <summary>
        /// Lock icon to display.
        /// </summary>
        public int SecureLockIcon;

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.InternetExplorer.ActiveX.SetSecureLockIconEventArgs"/> class.
        /// </summary>
        public SetSecureLockIconEventArgs(int secureLockIcon)
        {
            // The integer is kept raw rather than mapped to a named icon value, so any mapping to
            // an icon happens in the handler.
            SecureLockIcon = secureLockIcon;
        }
    }

    /// <summary>
    /// Indicates that the user wants to know the corresponding screen location of a point (cX, cY) inside a viewer window that is parented by the top level window (*pcx, *pcy).
    /// </summary>
    public class ClientToHostWindowEventArgs
    {
        /// <summary>
        /// Represents the x and y coordinates of the point in the client window.
        /// </summary>
        public Point  Point;
        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.ClientToHostWindowEventArgs"/> class.
        /// </summary>
        /// <param name="cX">cX Long value that specifies the x-coordinate in the client window.</param>
        /// <param name="cY">cY Long value that specifies the y-coordinate in the client window.</param>
        public ClientToHostWindowEventArgs(int cX, int cY)
        {
            // The coordinates are stored as a Point value copied from cX and cY; a handler that
            // assigns a new Point changes only this instance, and any caller that needs the result
            // must read Point back after raising the event.
            Point = new Point(cX, cY);
        }

    }

    /// <summary>
    /// Fired when a child window of the WebBrowser control is about to be closed.
    /// </summary>
    public class WindowClosingEventArgs
    {
        /// <summary>
        /// If the event fired is a child window, true if so; otherwise, false.
        /// </summary>
        public readonly bool IsChildWindow;
        /// <summary>
        /// Set to true to cancel the close operation.
        /// </summary>
        public bool Cancel;

        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.WindowClosingEventArgs"/> class.
        /// </summary>
        /// <param name="isChildWindow">If the event fired is a child window, true if so; otherwise, false.</param>
        /// <param name="cancel">Whether the close operation is cancelled.</param>
        public WindowClosingEventArgs(bool isChildWindow, bool cancel)
        {
            // IsChildWindow is readonly and fixed here, while Cancel stays writable so a handler
            // can change it after construction; whoever raises the event must read Cancel back
            // from this same instance once the handlers return.
            IsChildWindow = isChildWindow;
            // The incoming cancel value is only a starting point; with several handlers, the last
            // one to assign Cancel decides the outcome.
            Cancel = cancel;
        }
    }

    /// <summary>
    /// Fired when a window associated with the main window is asked to resize itself.
    /// </summary>
    public class WindowSetSizeLengthEventArgs
    {
        /// <summary>
        /// Length value that specifies the new vertical size of the window.
        /// </summary>
        public int SizeLength;

        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.WindowSetSizeLengthEventArgs"/> class.
        /// </summary>
        /// <param name="sizeLength">Length value that specifies the new vertical size of the window.</param>
        public WindowSetSizeLengthEventArgs(int sizeLength)
        {
            // The value is stored without a range check, so a zero or negative size is passed on
            // to handlers unchanged.
            SizeLength = sizeLength;
        }
    }

    /// <summary>
    /// Fired when the resizable status of the window is changed.
    /// </summary>
    public class WindowSetResizableEventArgs
    {
        /// <summary>
        /// true if the window can be resized; otherwise, false.
        /// </summary>
        public bool Resizable;

        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.WindowSetResizableEventArgs"/> class.
        /// </summary>
        public WindowSetResizableEventArgs(bool resizable)
        {
            Resizable = resizable;
        }
    }

    /// <summary>
    /// Occurs just before navigation to a document.
    /// </summary>
    public class NavigateEventArgs
    {
        /// <summary>
        /// The URL being navigated to, or null when it is not a string.
        /// </summary>
        public readonly string Url;

        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.NavigateEventArgs"/> class.
        /// </summary>
        /// <param name="pDisp">Indicates the object that is navigating.</param>
        /// <param name="uRL">The URL being navigated to.</param>
        public NavigateEventArgs(object pDisp, object uRL)
        {
            // The `as` cast yields null for any non-string value, including a null argument, so
            // handlers must check Url for null before using it; pDisp is accepted but not stored,
            // so the navigating object is not available to handlers.
            Url = uRL as string;
        }
    }

    /// <summary>
    /// Occurs when the PutProperty method is successfully called. This event is raised whether the property exists or not; if the property does not exist, it is created.
    /// <para>Note	The PropertyChange event is raised only for programmatic calls of the PutProperty method, and not for properties that are set via an object tag or by using the put method directly.</para>
    /// </summary>
    public class PropertyChangeEventArgs
    {
        /// <summary>
        /// New property name
        /// </summary>
        public readonly string Property;

        /// <summary>
        /// Constructs an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.PropertyChangeEventArgs"/> class.
        /// </summary>
        /// <param name="szProperty">New property name</param>
        public PropertyChangeEventArgs(string szProperty)
        {
            // The name is stored as given, so a null or empty name passes through unchanged and
            // handlers comparing property names should allow for it.
            Property = szProperty;
        }
    }

    /// <summary>
    /// Fired when the enabled state of a WebBrowser command changes.
    /// </summary>
    public class CommandStateChangeEventArgs
    {
        /// <summary>
        /// Value of the CommandStateChangeConstants that specifies which of the WebBrowser commands has changed. 
        /// </summary>
        public readonly  Microsoft.InternetExplorer.Interop.CommandStateChangeConstants Command;

        /// <summary>
        /// Indicates whether the specified command is enabled. True if it is enabled, False if it is disabled.
        /// </summary>
        public readonly bool Enable;

        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.CommandStateChangeEventArgs"/> class.
        /// </summary>
        /// <param name="command">Value of the CommandStateChangeConstants that specifies which of the WebBrowser commands has changed. </param>
        /// <param name="enable">Indicates whether the specified command is enabled. True if it is enabled, False if it is disabled.</param>
        public CommandStateChangeEventArgs(int command, bool enable)
        {
            // The integer is cast to the enum without a range check, so a value outside the
            // defined constants is stored as is; handlers that switch on Command need a default
            // branch.
            Command = (Microsoft.InternetExplorer.Interop.CommandStateChangeConstants)command;
            Enable = enable;
        }
    }

    /// <summary>
    /// Fired when the download progress is updated.
    /// </summary>
    public class ProgressChangeEventArgs
    {
        /// <summary>
        /// Actual amount of data that has been downloaded.
        /// </summary>
        public readonly int Progress;
        /// <summary>
        /// Absolute value indicating when progress will be complete. 
        /// </summary>
        public readonly int ProgressMax;
        /// <summary>
        /// Initializes an instance of the <see cref="Microsoft.InternetExplorer.ActiveX.ProgressChangeEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Actual amount of data that has been downloaded.</param>
        /// <param name="progressMax">Absolute value indicating when progress will be complete.</param>
        public ProgressChangeEventArgs(int progress, int progressMax)
        {
            // Both values are copied without validation, so ProgressMax may be 0 and Progress may
            // be larger than ProgressMax; a percentage such as Progress * 100 / ProgressMax must
            // guard against a zero divisor, since for example 50 * 100 / 200 gives 25 but 50 * 100
            // / 0 throws.
            Progress = progress;
            // Progress * 100 can overflow int once Progress passes about 21 million, so widen to
            // long before multiplying.
            ProgressMax = progressMax;
        }
    }

}
