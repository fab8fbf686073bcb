/*
 * Shows the continents list view model and exposes the chosen item as SelectedObject, raising
 * PropertyChanged so bound views can follow it. On load, the list is fetched from
 * InterfacesFactory and becomes the DataContext. Each selection change first detaches DataChanged
 * from the old item's change event, then attaches it to the new one, so only the current item can
 * trigger notifications. UpdateData reloads the list on a worker thread and returns to the UI
 * dispatcher to refresh the view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GeographicRepresentation.Interfaces;
using GeographicRepresentation.Lib;

using System.ComponentModel;

namespace GeographicRepresentation.UILib.View
{
    /// <summary>
    /// Interaction logic for ContinentsViewGrid.xaml
    /// </summary>
    public partial class ContinentsViewGrid : Grid, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field; null when nothing is selected or when the selected item is not an
        /// IReadOnlyViewModel.
        /// </summary>
        private IReadOnlyViewModel m_SelectedObject;

        public IReadOnlyViewModel SelectedObject
        {
            get
            {
                return (m_SelectedObject);
            }
            // The event fires on every assignment, even of the same reference; DataChanged relies
            // on this to make bindings re-read the item's properties.
            set
            {
                m_SelectedObject = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SelectedObject"));
                }
            }
        }

        public ContinentsViewGrid()
        {
            // Required to initialize variables
            InitializeComponent();

            m_SelectedObject = null;
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            IContinentsListViewModel continentList = InterfacesFactory.Instance.GetContinentsListViewModel();
            this.DataContext = continentList;

            // An empty list leaves no selection. The first continent is wired to its change event
            // like any later selection.
            this.SelectedObject = continentList.Continents.FirstOrDefault();
            RegisterChangedDataEvent();
        }

        /// <summary>
        /// Unregistering must come before the new value is stored, because
        /// UnregisterChangedDataEvent reads m_SelectedObject; otherwise the old item keeps a
        /// handler that re-raises SelectedObject for an item no longer selected. Items that do not
        /// implement IReadOnlyViewModel become null.
        /// </summary>
        private void continentsView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            UnregisterChangedDataEvent();

            this.SelectedObject = e.NewValue as IReadOnlyViewModel;
            RegisterChangedDataEvent();
        }

        /// <summary>
        /// Mirrors RegisterChangedDataEvent with the same interface checks in the same order, so
        /// the handler removed is the one that was added. Continents are checked first, so a type
        /// implementing both interfaces is treated as a continent; other items, such as cities,
        /// have no event attached.
        /// </summary>
        private void UnregisterChangedDataEvent()
        {
            if (!Object.ReferenceEquals(m_SelectedObject, null))
            {
                Type[] interfaces = m_SelectedObject.GetType().GetInterfaces();

                if (interfaces.Contains(typeof(IReadOnlyContinentViewModel)))
                {
                    IReadOnlyContinentViewModel vm = m_SelectedObject as IReadOnlyContinentViewModel;

                    vm.OnBestCityToBeInChanged -= DataChanged;
                }
                else if (interfaces.Contains(typeof(IReadonlyCountryViewModel)))
                {
                    IReadonlyCountryViewModel vm = m_SelectedObject as IReadonlyCountryViewModel;

                    vm.OnBirthRateChanged -= DataChanged;
                }
            }
        }

        /// <summary>
        /// Continents notify through OnBestCityToBeInChanged and countries through
        /// OnBirthRateChanged, and both lead to DataChanged.
        /// </summary>
        private void RegisterChangedDataEvent()
        {
            if (!Object.ReferenceEquals(m_SelectedObject, null))
            {
                Type[] interfaces = m_SelectedObject.GetType().GetInterfaces();

                if (interfaces.Contains(typeof(IReadOnlyContinentViewModel)))
                {
                    IReadOnlyContinentViewModel vm = m_SelectedObject as IReadOnlyContinentViewModel;

                    vm.OnBestCityToBeInChanged += DataChanged;
                }
                else if (interfaces.Contains(typeof(IReadonlyCountryViewModel)))
                {
                    IReadonlyCountryViewModel vm = m_SelectedObject as IReadonlyCountryViewModel;

                    vm.OnBirthRateChanged += DataChanged;
                }
            }
        }

        /// <summary>
        /// Re-assigns the current item to itself only to raise PropertyChanged for SelectedObject.
        /// </summary>
        private void DataChanged()
        {
            this.SelectedObject = this.m_SelectedObject;
        }

        /// <summary>
        /// BeginInvoke runs the reload on a thread-pool thread, and the delegate is passed as the
        /// async state so the completion path can call EndInvoke on it. Grid_Loaded must already
        /// have set the DataContext.
        /// </summary>
        public void UpdateData()
        {
            IContinentsListViewModel list = this.DataContext as IContinentsListViewModel;
            SimpleOperationDelegate del = new SimpleOperationDelegate(list.LoadContinentsFromRepository);
            del.BeginInvoke(UpdateDataCompleted, del);
        }

        /// <summary>
        /// Runs on the worker thread, so it queues the UI work on the application dispatcher
        /// instead of touching the view here.
        /// </summary>
        private void UpdateDataCompleted(IAsyncResult result)
        {
            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
            dispatcher.BeginInvoke(new AsyncCallback(UpdateDataCompletedInMainThread), result);
        }

        /// <summary>
        /// Refresh rebuilds the displayed items from the reloaded list; EndInvoke then rethrows any
        /// exception from the load, here on the UI thread.
        /// </summary>
        private void UpdateDataCompletedInMainThread(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                this.continentsView.Items.Refresh();

                SimpleOperationDelegate del = result.AsyncState as SimpleOperationDelegate;
                del.EndInvoke(result);
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
