/*
 * Main window of the editor. It shows continents, countries and cities in a tree view and offers
 * add, edit and remove commands, each enabled according to the interfaces of the selected node's
 * runtime type. Add and edit open a modal dialog and refresh the tree only when the dialog returns
 * true. Remove runs the list view model's RemoveGeographicObject on a thread-pool thread and hands
 * its completion back to the UI dispatcher, which restores the cursor and refreshes the tree. A
 * one-second timer, started when the window loads, refreshes a clock text block through the
 * dispatcher, and Dispose stops it.
 */
namespace GeographicRepresentation.UILib
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GeographicRepresentation.UILib.View;
    using GeographicRepresentation.Interfaces;
    using System.Threading;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : IDisposable
    {
        /// <summary>
        /// The commands are static and owned by MainWindow. The constructor binds each one to its
        /// execute and can-execute handlers, so controls using a command are enabled only while its
        /// can-handler allows.
        /// </summary>
        public static RoutedUICommand cmd_AddContinent = new RoutedUICommand("addContinent", "addContinent", typeof(MainWindow));
        public static RoutedUICommand cmd_AddCountry = new RoutedUICommand("addCountry", "addCountry", typeof(MainWindow));
        public static RoutedUICommand cmd_AddCity = new RoutedUICommand("addCity", "addCity", typeof(MainWindow));
        public static RoutedUICommand cmd_EditObject = new RoutedUICommand("editObject", "editObject", typeof(MainWindow));
        public static RoutedUICommand cmd_RemoveObject = new RoutedUICommand("removeObject","removeObject",typeof(MainWindow));

        /// <summary>
        /// Created in Window_Loaded, so it stays null until the window has loaded. Its callbacks
        /// arrive on thread-pool threads.
        /// </summary>
        private Timer m_Timer;

        public string CurrentTime
        {
            // Computed on every read, so the shown value changes only when the binding reads it
            // again in CurrentTimeUpdated.
            get { return DateTime.Now.ToLongTimeString(); }
        }


        public MainWindow()
        {
            InitializeComponent();

            CommandBinding binding = new CommandBinding(cmd_AddContinent, onAddContinent, canAddContinent);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_AddCountry, onAddCountry, canAddCountry);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_AddCity, onAddCity, canAddCity);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_EditObject, onEditObject, canEditObject);
            this.CommandBindings.Add(binding);

            binding = new CommandBinding(cmd_RemoveObject, onRemoveObject, canRemoveObject);
            this.CommandBindings.Add(binding);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings in the window, such as the clock text block, resolve against the window
            // itself, which exposes CurrentTime.
            this.DataContext = this;
            // This Timer constructor leaves the timer idle. Change(1000, 1000) makes the first
            // tick one second later and then one every second.
            m_Timer = new Timer(GetCurrentTime);
            m_Timer.Change(1000, 1000);
        }

        private void onAddContinent(object sender, ExecutedRoutedEventArgs args)
        {
            EditContinentWindow wind = new EditContinentWindow();
            bool? dialogResult = wind.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                this.treeView.UpdateData();
            }
        }

        private void canAddContinent(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        private void onAddCountry(object sender, ExecutedRoutedEventArgs args)
        {
            // canAddCountry enables this command only when the selection implements
            // IReadOnlyContinentViewModel, so this cast gives the continent. Its Id is passed to
            // the dialog with true for add mode.
            IReadOnlyContinentViewModel continent = this.treeView.SelectedObject as IReadOnlyContinentViewModel;
            EditCountryWindow wind = new EditCountryWindow(true, continent.Id);
            bool? dialogResult = wind.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                this.treeView.UpdateData();
            }
        }


        private void canAddCountry(object sender, CanExecuteRoutedEventArgs args)
        {
            // GetInterfaces lists every interface the runtime type implements, inherited ones
            // included, so a derived continent view model also qualifies.
            args.CanExecute = this.treeView.SelectedObject != null &&
                  this.treeView.SelectedObject.GetType().GetInterfaces().Contains(typeof(IReadOnlyContinentViewModel));
        }

        private void onAddCity(object sender, ExecutedRoutedEventArgs args)
        {
            IReadonlyCountryViewModel country = this.treeView.SelectedObject as IReadonlyCountryViewModel;
            EditCityWindow wind = new EditCityWindow(true, country.Id);
            bool? dialogResult = wind.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                this.treeView.UpdateData();
            }
        }

        private void canAddCity(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = this.treeView.SelectedObject != null &&
                              this.treeView.SelectedObject.GetType().GetInterfaces().Contains(typeof(IReadonlyCountryViewModel));
        }

        private void onRemoveObject(object sender, ExecutedRoutedEventArgs args)
        {
            // The wait cursor stays until OperationCompletedInMainThread runs on the UI thread.
            this.Cursor = Cursors.Wait;

            IContinentsListViewModel list = this.treeView.DataContext as IContinentsListViewModel;
            RemoveObjectFromViewDelegate asyncRemove = new RemoveObjectFromViewDelegate(list.RemoveGeographicObject);
            // The delegate itself is passed as the async state so the completion can call
            // EndInvoke on it. The call returns at once and the removal runs on a thread-pool
            // thread.
            asyncRemove.BeginInvoke(this.treeView.SelectedObject, new AsyncCallback(this.OperationCompleted), asyncRemove);
        }


        internal delegate void RemoveObjectFromViewDelegate(IReadOnlyViewModel vm);

        private void OperationCompleted(IAsyncResult result)
        {
            // Runs on the worker thread. The cursor and tree view belong to the UI thread, so the
            // rest is queued on the dispatcher with the same IAsyncResult.
            Application.Current.Dispatcher.BeginInvoke(new AsyncCallback(this.OperationCompletedInMainThread), new object[] { result });
        }


        private void OperationCompletedInMainThread(IAsyncResult result)
        {
            this.Cursor = Cursors.Arrow;
            //EndInvoke the AsyncOperation delegate
            RemoveObjectFromViewDelegate asyncRemove = result.AsyncState as RemoveObjectFromViewDelegate;
            // EndInvoke rethrows here any exception the removal threw, before the tree is
            // refreshed.
            asyncRemove.EndInvoke(result);

            this.treeView.UpdateData();
        }


        private void canRemoveObject(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = this.treeView.SelectedObject != null;
        }

        private void onEditObject(object sender, ExecutedRoutedEventArgs args)
        {
            // The dialog is picked by the interfaces of the selection's runtime type, as in
            // canAddCountry.
            IReadOnlyViewModel selectedObject = this.treeView.SelectedObject;
            Type[] interfaces = selectedObject.GetType().GetInterfaces();
            // Stays null when the selection matches none of the three interfaces, so no dialog
            // opens and the tree is not refreshed.
            bool? dialogResult = null;

            // The checks run in the order continent, country, city, and the first match picks the
            // dialog.
            if (interfaces.Contains(typeof(IReadOnlyContinentViewModel)))
            {
                EditContinentWindow wind = new EditContinentWindow(((IContinentViewModel)selectedObject).Id);
                dialogResult = wind.ShowDialog();
            }
            else if (interfaces.Contains(typeof(IReadonlyCountryViewModel)))
            {
                EditCountryWindow wind = new EditCountryWindow(false, ((ICountryViewModel)selectedObject).Id);
                dialogResult = wind.ShowDialog();
            }
            else if (interfaces.Contains(typeof(IReadOnlyCityViewModel)))
            {
                // The city dialog holds a timer for the time at the city, so it is disposed.
                using (EditCityWindow wind = new EditCityWindow(false, ((ICityViewModel)selectedObject).Id))
                {
                    dialogResult = wind.ShowDialog();
                }
            }

            if (dialogResult.HasValue && dialogResult.Value)
            {
                this.treeView.UpdateData();
            }
        }

        private void canEditObject(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = this.treeView.SelectedObject != null;
        }


        private void GetCurrentTime(object state)
        {
            // Timer callbacks come on thread-pool threads, so the binding update is queued to the
            // UI dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new SimpleOperationDelegate(CurrentTimeUpdated));
        }


        private void CurrentTimeUpdated()
        {
            BindingExpression be = BindingOperations.GetBindingExpression(this.txtCurrentTime, TextBlock.TextProperty);
            // UpdateTarget makes the TextBlock read CurrentTime again, so the shown time advances
            // once per tick.
            be.UpdateTarget();
        }

        #region IDisposable

        public void Dispose()
        {
            // Null when the window never loaded, since the timer is created in Window_Loaded.
            if (m_Timer != null)
            {
                m_Timer.Dispose();
            }
        }

        #endregion
    }
}
