/*
 * Dialog for adding a continent (id Guid.Empty) or editing an existing one, built on an editable
 * continent view model from InterfacesFactory. Loading the view model, saving and cancelling each
 * run on a thread-pool thread via SimpleOperationDelegate.BeginInvoke. Each completion callback
 * re-enters the UI thread through the application dispatcher before touching the window. Save and
 * Cancel are routed commands bound on load and attached to buttons found in the window template
 * once the view model arrives. A finished save or edit-mode cancel closes the window with
 * DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Threading;
using System.Windows.Controls.Primitives;


using GeographicRepresentation.Lib;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.UILib.View
{
    /// <summary>
    /// Interaction logic for EditContinentWindow.xaml
    /// </summary>
    public partial class EditContinentWindow : Window
    {
        /// <summary>
        /// Guid.Empty selects add mode; any other value is the id of the continent to edit.
        /// </summary>
        private Guid m_ContinentId;
        /// <summary>
        /// Written by GetDataContext on a worker thread and read on the UI thread only after its
        /// completion has been dispatched.
        /// </summary>
        private IEditableContinentViewModel m_DataContext;
        /// <summary>
        /// Set when a save or cancel starts; both commands stay disabled until the dialog closes,
        /// so only one operation ends in EndOperation.
        /// </summary>
        private bool m_bOperationRunning;

        public EditContinentWindow()
        {
            m_ContinentId = Guid.Empty;

            // Required to initialize variables
            InitializeComponent();
        }

        public EditContinentWindow(Guid continentId)
            : this()
        {
            m_ContinentId = continentId;
        }

        /// <summary>
        /// The view model loads in the background, so DataContext is still unset when this returns;
        /// the edit title waits for the loaded name.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SimpleOperationDelegate del = new SimpleOperationDelegate(GetDataContext);
            del.BeginInvoke(DataContextLoaded, del);

            if (m_ContinentId == Guid.Empty)
            {
                this.Title = "Add continent";
            }

            CommandBinding commandBinding = new CommandBinding(cmd_SaveContinent, onSave, canSave);
            this.CommandBindings.Add(commandBinding);

            commandBinding = new CommandBinding(cmd_Cancel, onCancel, canCancel);
            this.CommandBindings.Add(commandBinding);
        }

        private void GetDataContext()
        {
            if (m_ContinentId == Guid.Empty)
            {
                this.m_DataContext = InterfacesFactory.Instance.GetEditableContinentViewModelForAdd();
            }
            else
            {
                this.m_DataContext = InterfacesFactory.Instance.GetEditableContinentViewModelForEdit(m_ContinentId);
            }
        }

        private void DataContextLoaded(IAsyncResult result)
        {
            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
            dispatcher.BeginInvoke(new AsyncCallback(DataContextLoadedInMainThread), result);
        }

        private void DataContextLoadedInMainThread(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                this.DataContext = m_DataContext;

                SimpleOperationDelegate del = result.AsyncState as SimpleOperationDelegate;
                del.EndInvoke(result);

                // The buttons live in the window template, so they are looked up by name and
                // skipped if the template lacks them; until this runs they have no command.
                System.Windows.Controls.Button saveButton = this.Template.FindName("saveButton", this) as System.Windows.Controls.Button;

                if (!Object.ReferenceEquals(saveButton, null))
                {
                    saveButton.Command = cmd_SaveContinent;
                }

                System.Windows.Controls.Button cancelButton = this.Template.FindName("cancelButton", this) as System.Windows.Controls.Button;

                if (!Object.ReferenceEquals(cancelButton, null))
                {
                    cancelButton.Command = cmd_Cancel;
                }

                if (m_ContinentId != Guid.Empty)
                {
                    this.Title = String.Format("Edit {0}", m_DataContext.ContinentName);
                }
            }
        }

        public static RoutedUICommand cmd_SaveContinent = new RoutedUICommand("saveContinent", "saveContinent", typeof(EditContinentWindow));

        private void onSave(object sender, ExecutedRoutedEventArgs args)
        {
            this.Cursor = Cursors.Wait;
            m_bOperationRunning = true;
            SimpleOperationDelegate del = new SimpleOperationDelegate(SaveOperation);
            del.BeginInvoke(OperationCompleted, del);
        }

        private void canSave(object sender, CanExecuteRoutedEventArgs args)
        {
            int number;

            // Save needs a non-empty name and a country count that parses as a positive Int32: for
            // example "3" enables it, while "0", "-2" or "abc" keep it disabled.
            args.CanExecute = (!m_bOperationRunning && (txtName.Text.Length > 0) && (txtNumOfCountries.Text.Length > 0) && Int32.TryParse(txtNumOfCountries.Text, out number) && number > 0);
        }

        /// <summary>
        /// Runs on the worker thread; the cast requires the loaded view model to implement
        /// IEditableObject.
        /// </summary>
        private void SaveOperation()
        {
            IEditableObject objectToOperate = m_DataContext as IEditableObject;
            objectToOperate.Save();
        }

        private void OperationCompleted(IAsyncResult result)
        {
            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
            dispatcher.BeginInvoke(new AsyncCallback(EndOperation), result);
        }

        /// <summary>
        /// Shared completion for save and edit-mode cancel. EndInvoke rethrows any exception from
        /// the background operation here, before DialogResult is set; setting DialogResult requires
        /// the window to have been shown with ShowDialog.
        /// </summary>
        private void EndOperation(IAsyncResult result)
        {
            this.Cursor = Cursors.Arrow;

            SimpleOperationDelegate del = result.AsyncState as SimpleOperationDelegate;
            del.EndInvoke(result);

            this.DialogResult = true;

            this.Close();
        }

        public static RoutedUICommand cmd_Cancel = new RoutedUICommand("cancelContinent", "cancelContinent", typeof(EditContinentWindow));

        /// <summary>
        /// In add mode the window closes at once without calling the view model or setting
        /// DialogResult. In edit mode the view model's Cancel runs in the background, and the
        /// window then closes through EndOperation.
        /// </summary>
        private void onCancel(object sender, ExecutedRoutedEventArgs args)
        {
            if (m_ContinentId != Guid.Empty)
            {
                this.Cursor = Cursors.Wait;
                m_bOperationRunning = true;
                SimpleOperationDelegate del = new SimpleOperationDelegate(CancelOperation);
                del.BeginInvoke(OperationCompleted, del);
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
            IEditableObject objectToOperate = m_DataContext as IEditableObject;
            objectToOperate.Cancel();
        }
    }
}
