/*
 * Carries the previous and next module, view and item of a navigation step to Navigating handlers,
 * with a Cancel flag they can set. NavigationHelper.RaiseNavigating stops calling further handlers
 * once Cancel is true, so a handler vetoes the step by setting it.
 */
using System;
using ALBEZO.Common.GUI;

namespace ALBEZO.Common
{
    public class NavigationEventArgs : EventArgs
    {
        private string _prevModule;
        private string _nextModule;
        private string _prevView;
        private string _nextView;
        private object _nextItem;
        private object _prevItem;
        private bool _cancel;
        private IPresenter _prevPresenter;
        /// <summary>
        /// The presenters are not set by the constructor and stay null until assigned through
        /// prevPresenter and nextPresenter.
        /// </summary>
        private IPresenter _nextPresenter;

        public NavigationEventArgs(string prevModule, string nextModule, string prevView, string nextView, object prevItem, object nextItem)
        {
            _prevModule = prevModule;
            _nextModule = nextModule;
            _prevView = prevView;
            _nextView = nextView;
            _prevItem = prevItem;
            _nextItem = nextItem;
            // Navigation proceeds by default; only a handler turns it off.
            _cancel = false;
        }

        /// <summary>
        /// Cancel is settable so handlers can veto, while the module, view and item values are
        /// fixed at construction.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public string PrevModule
        {
            get { return _prevModule; }
        }

        public string NextModule
        {
            get { return _nextModule; }
        }

        public string PrevView
        {
            get { return _prevView; }
        }

        public string NextView
        {
            get { return _nextView; }
        }

        public object NextItem
        {
            get { return _nextItem; }
        }

        public object PrevItem
        {
            get { return _prevItem; }
        }

        public IPresenter prevPresenter
        {
            get { return _prevPresenter; }
            set { _prevPresenter = value; }
        }

        public IPresenter nextPresenter
        {
            get { return _nextPresenter; }
            set { _nextPresenter = value; }
        }
    }
}
