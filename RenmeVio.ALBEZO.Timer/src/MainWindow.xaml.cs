/*
 * Code-behind for the timer's main window. The constructor builds a MultiTimerViewModel from the
 * three injected providers and makes it the data context. It also subscribes to the view model's
 * property changes and to the data provider's save-complete event. UI events are passed back to
 * the view model: opening and closing the drop-down sets IsAllTasksShowing, Escape and Return
 * cancel or end manual duration editing, and the from-time editor rejects times later than
 * MaxFromTime. In the other direction, a change to IsAllTasksShowing opens or closes the activity
 * drop-down. Completed saves replay the saving storyboard, going through the dispatcher when they
 * arrive off the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using RenmeVio.ALBEZO.Timer.ViewModel;
using RenmeVio.ALBEZO.Timer.Components;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.Model;
using System.Globalization;
using RalleLio.WPF.Controls;
using System.Windows.Threading;
using System.Threading;

namespace RenmeVio.ALBEZO.Timer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public event EventHandler RequestToMaximize;

        public IMultiTimerViewModel ViewModel
        {
            get;
            set;
        }

        public MainWindow(ITimerDataProvider dataProvider,
            ITimerSettingsProvider timerSettingsProvider,
            IShowTaskDetailsProvider showTaskDetailsProvider)
        {
            InitializeComponent();
            // An empty handler keeps RequestToMaximize non-null, so StartMaximizing can raise it
            // without a null check even when nobody has subscribed.
            this.RequestToMaximize += (param0, param1) => { };
            this.timeFrom.Maximum = DateTime.MaxValue;
            this.timeFrom.Minimum = DateTime.MinValue;
            // The editor formats its value with the current culture's short time pattern.
            this.timeFrom.FormatValue = DateTimeFormatInfo.GetInstance(CultureInfo.CurrentCulture).ShortTimePattern;
            MultiTimerViewModel model = new MultiTimerViewModel(dataProvider, timerSettingsProvider, showTaskDetailsProvider);
            // From/to mode is read from the settings only once, here at construction.
            model.IsFromToMode = (timerSettingsProvider.TimerMode == TimerMode.FromTo);
            model.DialogService = new DialogService(this);
            model.DataProvider.SaveTimelogComplete += new EventHandler<TimelogEventArgs>(DataProvider_SaveTimelogComplete);
            model.PropertyChanged += new PropertyChangedEventHandler(timerModel_PropertyChanged);
            this.ViewModel = model;
            this.DataContext = this.ViewModel;

        }


        public void StartMaximizing()
        {            
            this.RequestToMaximize(this, EventArgs.Empty);
        }


        /// <summary>
        /// On the UI thread the action runs at once. From any other thread it is queued on the
        /// dispatcher only while the window is visible; otherwise it is dropped.
        /// </summary>
        private void SafeThredingExecute(Action action)
        {
            if(Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                if (IsVisible)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
                }
            }
        }

        void timerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast relies on the sender being the MultiTimerViewModel subscribed in the
            // constructor.
            MultiTimerViewModel model = (MultiTimerViewModel)sender;
            switch (e.PropertyName)
            {
                case "IsAllTasksShowing":
                    // Together with the DropDownOpened/Closed handlers, this keeps the drop-down
                    // and the view model in step in both directions.
                    SelectActivity.IsDropDownOpen = model.IsAllTasksShowing;
                    break;
                default:
                    break;
            }
        }

        private void close_button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void textBox_current_time_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.ViewModel.CancelDurationManualEditCommand.Execute(null);

            if (e.Key == Key.Return)
                this.ViewModel.EndDurationManualEditCommand.Execute(null);
        }

        private void timeFrom_ValueChanging(object sender, CancelEventArgs e)
        {
            DateTimeEditor editor = (DateTimeEditor)sender;

            // Seconds are dropped from both times, and the edited value is moved to today's date.
            // With MaxFromTime at today 10:30:45, an entry of 10:30 passes because 10:30:00 is not
            // greater than 10:30:00, while 10:31 is rejected.
            DateTime valueToValidate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, editor.Value.Hour, editor.Value.Minute, 0);
            DateTime maxTime = new DateTime(ViewModel.MaxFromTime.Year, ViewModel.MaxFromTime.Month, ViewModel.MaxFromTime.Day, ViewModel.MaxFromTime.Hour, ViewModel.MaxFromTime.Minute, 0);

            if (valueToValidate > maxTime)
            {
                // Cancelling the change and putting MaxFromTime into the editor clamps the entry
                // to the maximum.
                e.Cancel = true;
                editor.Value = this.ViewModel.MaxFromTime;
            }
        }

        private void SelectActivity_DropDownOpened(object sender, EventArgs e)
        {
            ViewModel.IsAllTasksShowing = true;
        }

        private void SelectActivity_DropDownClosed(object sender, EventArgs e)
        {
            ViewModel.IsAllTasksShowing = false;
        }


        private void DataProvider_SaveTimelogComplete(object sender, TimelogEventArgs e)
        {
            SafeThredingExecute(() =>
            {
               // Stopping before Begin makes the saving animation start over if a previous run is
               // still playing.
               Storyboard sb = (Storyboard)this.FindResource("saving");
               sb.Stop();
               sb.Begin(); 
            });           
        }
    }
}
