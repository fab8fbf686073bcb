/*
 * Modal dialog that adds or edits a city. The constructor takes the mode and an id: a country id
 * when adding, the city id when editing. On load, the editable view model is fetched from the
 * factory on a thread-pool thread, then set as DataContext on the UI thread, where the template's
 * buttons get their commands. In edit mode a one-second timer asks the view model for the city's
 * current time and shows it in the title. Save, and cancel while editing, run on a worker thread
 * and end in EndOperation, which sets DialogResult true and closes; Dispose stops the timer.
 */
namespace GeographicRepresentation.UILib.View
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using GeographicRepresentation.Interfaces;
    using GeographicRepresentation.Lib;
    using System.Threading;

    /// <summary>
    /// Interaction logic for EditCityWindow.xaml
    /// </summary>
    public partial class EditCityWindow : IDisposable
    {
        private Guid m_Id;
        private bool m_bNew;
        /// <summary>
        /// Written by GetDataContext on a worker thread and read on the UI thread only after the
        /// load's EndInvoke. The timer, started after that, reads it on pool threads.
        /// </summary>
        private IEditableCityViewModel m_DataContext;
        private Timer m_Timer;
        /// <summary>
        /// Written by the timer callback on a pool thread and read by UpdateCurrentTime on the UI
        /// thread.
        /// </summary>
        private DateTime m_CurrentTime;
        /// <summary>
        /// Set when a save or cancel starts; both commands stay disabled until the dialog closes,
        /// so only one operation ends in EndOperation.
        /// </summary>
        private bool m_bOperationRunning;
        public static RoutedUICommand cmd_SaveCity = new RoutedUICommand("saveCity", "saveCity", typeof(EditCityWindow));
        public static RoutedUICommand cmd_Cancel = new RoutedUICommand("cancelCity", "cancelCity", typeof(EditCityWindow));

        public EditCityWindow(bool bNew, Guid id)
        {
            m_bNew = bNew;
            m_Id = id;
            InitializeComponent();
            // Idle until DataContextLoadedInMainThread calls Change, which happens only in edit
            // mode.
            m_Timer = new Timer(GetCityTime);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SimpleOperationDelegate asyncOp = new SimpleOperationDelegate(GetDataContext);
            // The completion is queued on this dispatcher, so it cannot run before this handler
            // returns and the command bindings below are in place.
            asyncOp.BeginInvoke(new AsyncCallback(this.DataContextLoaded), asyncOp);

            if (m_bNew)
            {
                this.Title = "Add city";
            }

            CommandBinding binding = new CommandBinding(cmd_SaveCity, onSave, canSave);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_Cancel, onCancel, canCancel);
            this.CommandBindings.Add(binding);
        }

        private void GetDataContext()
        {
            if (m_bNew)
            {
                m_DataContext = InterfacesFactory.Instance.GetEditableCityViewModelForAdd(m_Id);
            }
            else
            {
                m_DataContext = InterfacesFactory.Instance.GetEditableCityViewModelForEdit(m_Id);
            }
        }

        private void DataContextLoaded(IAsyncResult result)
        {
            Application.Current.Dispatcher.BeginInvoke(new AsyncCallback(this.DataContextLoadedInMainThread), new object[] { result });
        }

        private void DataContextLoadedInMainThread(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                this.DataContext = m_DataContext;
                //EndInvoke the AsyncOperation delegate
                SimpleOperationDelegate completeLoadingOp = result.AsyncState as SimpleOperationDelegate;
                // EndInvoke rethrows any exception from the factory call.
                completeLoadingOp.EndInvoke(result);

                // The buttons live in the window's control template. When the template has no
                // element of that name, the command is left unset.
                System.Windows.Controls.Button saveButton = (System.Windows.Controls.Button)this.Template.FindName("saveButton", this);
                if (saveButton != null)
                {
                    saveButton.Command = cmd_SaveCity;
                }

                System.Windows.Controls.Button cancelButton = (System.Windows.Controls.Button)this.Template.FindName("cancelButton", this);
                if (cancelButton != null)
                {
                    cancelButton.Command = cmd_Cancel;
                }
                if (!m_bNew)
                {
                    this.Title = string.Format("Edit {0}", m_DataContext.CityName);
                    // The first tick comes after one second, and from then on UpdateCurrentTime
                    // replaces the title set just above.
                    m_Timer.Change(1000, 1000);
                }
            }
        }

        void GetCityTime(object state)
        {
            // Runs on a pool thread, so the view model is called off the UI thread. Only the title
            // change goes to the dispatcher.
            m_CurrentTime = m_DataContext.GetCurrentTime();
            Application.Current.Dispatcher.BeginInvoke(new SimpleOperationDelegate(UpdateCurrentTime));
        }

        void UpdateCurrentTime()
        {
            this.Title = string.Format("Edit {0}. Current time at city {1}", m_DataContext.CityName,m_CurrentTime.ToLongTimeString());
        }

        private void onSave(object sender, ExecutedRoutedEventArgs args)
        {
            this.Cursor = Cursors.Wait;
            m_bOperationRunning = true;
            SimpleOperationDelegate asyncOp = new SimpleOperationDelegate(SaveOperation);
            asyncOp.BeginInvoke(new AsyncCallback(this.OperationCompleted), asyncOp);
        }

        private void canSave(object sender, CanExecuteRoutedEventArgs args)
        {
            int population = 0;

            // Population must parse as an int and be positive. For example, "250" enables save,
            // while "0", "-5", "abc" or "3000000000" disable it; the last overflows int and fails
            // TryParse.
            args.CanExecute = !m_bOperationRunning && txtName.Text.Length > 0 &&
                              int.TryParse(txtPopulation.Text, out population) && population > 0;
        }

        private void SaveOperation()
        {
            m_DataContext.Save();
        }

        private void OperationCompleted(IAsyncResult result)
        {
            Application.Current.Dispatcher.BeginInvoke(new AsyncCallback(this.EndOperation), new object[] { result });
        }

        private void EndOperation(IAsyncResult result)
        {
            this.Cursor = Cursors.Arrow;
            //EndInvoke the AsyncOperation delegate
            SimpleOperationDelegate asyncOp = result.AsyncState as SimpleOperationDelegate;
            asyncOp.EndInvoke(result);
            // Setting DialogResult to true makes ShowDialog return true, which tells MainWindow to
            // refresh its tree. This path is shared by save and by edit-mode cancel.
            this.DialogResult = true;
            this.Close();
        }

        private void onCancel(object sender, ExecutedRoutedEventArgs args)
        {
            // When editing, Cancel is called on the view model asynchronously and the dialog
            // closes with DialogResult true, like a save. When adding, it just closes, so
            // ShowDialog returns false and nothing is refreshed.
            if (!m_bNew)
            {
                this.Cursor = Cursors.Wait;
                m_bOperationRunning = true;
                SimpleOperationDelegate asyncOp = new SimpleOperationDelegate(CancelOperation);
                asyncOp.BeginInvoke(new AsyncCallback(this.OperationCompleted), asyncOp);
            }
            else
            {
                this.Close();
            }
        }

        private void canCancel(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = !m_bOperationRunning;
        }

        private void CancelOperation()
        {
            m_DataContext.Cancel();
        }


        #region IDisposable

        public void Dispose()
        {
            if (m_Timer != null)
            {
                // Stopping the timer first means no further ticks are scheduled before it is
                // disposed.
                m_Timer.Change(Timeout.Infinite,Timeout.Infinite);
                m_Timer.Dispose();
            }
        }

        #endregion
    }

    /// <summary>
    /// Supplies the whole-hour UTC offsets as shorts.
    /// </summary>
    public class UTCTimePresenterCollection
    {
        public IList<short> GetValues()
        {
            List<short> result = new List<short>();
            // This yields offsets -12 through +14, which is 27 values, so every zone in use has
            // its offset. The list feeds the UTC offset combo box.
            for (short i = -12; i <= 14; i++)
            {
                result.Add(i);
            }
            return result;
        }
    }
}
