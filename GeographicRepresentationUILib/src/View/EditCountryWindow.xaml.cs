/*
 * Modal dialog that adds or edits a country; the id is the continent's id when adding and the
 * country's when editing. On load, the editable view model is fetched from the factory on a
 * thread-pool thread and set as DataContext on the UI thread, where the template's buttons receive
 * the save and cancel commands. Save, and cancel while editing, call the view model on a worker
 * thread. Their completion returns to the UI thread to set DialogResult true and close. It follows
 * the same flow as the city dialog, without the clock timer.
 */
namespace GeographicRepresentation.UILib.View
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using GeographicRepresentation.Interfaces;
    using GeographicRepresentation.Lib;

    /// <summary>
    /// Interaction logic for EditCountryWindow.xaml
    /// </summary>
    public partial class EditCountryWindow : Window
    {
        private Guid m_Id;
        private bool m_bNew;
        /// <summary>
        /// Written on a worker thread by GetDataContext and read on the UI thread only after the
        /// load's EndInvoke.
        /// </summary>
        private IEditableCountryViewModel m_DataContext;
        /// <summary>
        /// Set when a save or cancel starts; both commands stay disabled until the dialog closes,
        /// so only one operation ends in EndOperation.
        /// </summary>
        private bool m_bOperationRunning;
        public static RoutedUICommand cmd_SaveCountry = new RoutedUICommand("saveCountry", "saveCountry", typeof(EditCountryWindow));
        public static RoutedUICommand cmd_Cancel = new RoutedUICommand("cancelCountry", "cancelCountry", typeof(EditCountryWindow));
        
        public EditCountryWindow(bool bNew, Guid id)
        {
            m_bNew = bNew;
            m_Id = id;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SimpleOperationDelegate asyncOp = new SimpleOperationDelegate(GetDataContext);
            // The completion is queued on this dispatcher, so it runs only after this handler has
            // added the command bindings.
            asyncOp.BeginInvoke(new AsyncCallback(this.DataContextLoaded), asyncOp);

            if (m_bNew)
            {
                this.Title = "Add country";
            }

            CommandBinding binding = new CommandBinding(cmd_SaveCountry, onSave, canSave);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_Cancel, onCancel, canCancel);
            this.CommandBindings.Add(binding);
        }

        private void GetDataContext()
        {
            if (m_bNew)
            {
                m_DataContext = InterfacesFactory.Instance.GetEditableCountryViewModelForAdd(m_Id);
            }
            else
            {
                m_DataContext = InterfacesFactory.Instance.GetEditableCountryViewModelForEdit(m_Id);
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
                // Looked up in the control template. A missing button leaves that command
                // unassigned.
                System.Windows.Controls.Button saveButton = (System.Windows.Controls.Button)this.Template.FindName("saveButton", this);
                if (saveButton != null)
                {
                    saveButton.Command = cmd_SaveCountry;
                }

                System.Windows.Controls.Button cancelButton = (System.Windows.Controls.Button)this.Template.FindName("cancelButton", this);
                if (cancelButton != null)
                {
                    cancelButton.Command = cmd_Cancel;
                }

                if (!m_bNew)
                {
                    // Add mode keeps the title set in Window_Loaded.
                    this.Title = string.Format("Edit {0}", m_DataContext.CountryName);
                }
            }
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
            int size = 0;
            float birthRate = 0.0f;

            // Size must parse as a positive int and birth rate as a positive float in the current
            // culture's format. For example, size "120" with birth rate "2" enables save, while
            // "0" or text in either field disables it.
            args.CanExecute = !m_bOperationRunning && txtName.Text.Length > 0 &&
                int.TryParse(txtSize.Text,out size) &&
                float.TryParse(txtBirthRate.Text, out birthRate) && size > 0 && birthRate > 0.0f;
        }

        private void SaveOperation()
        {
            m_DataContext.Save();
        }

        private void OperationCompleted(IAsyncResult result)
        {
            // Runs on the worker thread. The cursor and DialogResult belong to the UI thread, so
            // EndOperation is queued on the dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new AsyncCallback(this.EndOperation), new object[] { result });
        }

        private void EndOperation(IAsyncResult result)
        {
            this.Cursor = Cursors.Arrow;
            //EndInvoke the AsyncOperation delegate
            SimpleOperationDelegate asyncOp = result.AsyncState as SimpleOperationDelegate;
            asyncOp.EndInvoke(result);
            // ShowDialog then returns true and the caller refreshes its tree. Save and edit-mode
            // cancel both reach here.
            this.DialogResult = true;
            this.Close();
        }

        private void onCancel(object sender, ExecutedRoutedEventArgs args)
        {
            // In add mode the window just closes without setting DialogResult, so ShowDialog
            // returns false. In edit mode Cancel runs on a worker thread and ends the same way as
            // a save.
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
    }
}
