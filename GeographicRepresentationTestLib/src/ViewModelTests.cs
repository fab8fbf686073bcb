/*
 * MSTest tests for the view models built by InterfacesFactory over the DataManager data, each
 * working on a fresh copy of the XML data file. The add and edit tests fill an editable view
 * model, run Save on a thread-pool thread through BeginInvoke, and wait on the shared m_Event.
 * OperationCompleted or RemoveOperationCompleted sets that event after EndInvoke, and
 * OperationSaveCompleted records the result that OnSaveCompleted reports. The tests then reload
 * the object through an edit view model, check the saved values, and check that Cancel restores
 * them. Other tests check that read-only view models reject setters, remove objects through the
 * list view model, and show new objects only after Refresh.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Threading;
using GeographicRepresentation.Interfaces;
using GeographicRepresentation.Lib;
using GeographicRepresentation.Lib.Model;
using System.IO;

namespace GeographicRepresentation.TestLib
{
    /// <summary>
    ///This is a test class for ViewModelTests and is intended
    ///to contain all ViewModelTests Unit Tests
    ///</summary>
    [TestClass()]
    public class ViewModelTests
    {
        /// <summary>
        /// Starts unsignaled; AutoResetEvent releases one WaitOne per Set and then resets itself.
        /// OperationCompleted, RemoveOperationCompleted and DataChanged all set this same event, so
        /// any of them ends the current wait.
        /// </summary>
        AutoResetEvent m_Event = new AutoResetEvent(false);
        public ViewModelTests()
        {
            // Each test gets a fresh copy of the data file from the Lib project, so saves and
            // removals in one test never reach the source file; the relative path assumes the
            // tests run four levels below the solution folder (bin\Debug\net48 of the tests).
            string sDestDataFile = string.Format("{0}\\{1}", Directory.GetCurrentDirectory(), "Resources\\data.xml");
            // Climbs four folders from the working directory to the solution folder, then goes
            // into the Lib project's source Resources folder.
            string sSrcDataFile = string.Format("{0}\\..\\..\\..\\..\\GeographicRepresentationLib\\src\\{1}", Directory.GetCurrentDirectory(), "Resources\\data.xml");
            // CreateDirectory does nothing if the folder already exists, so running the
            // constructor again does not fail.
            Directory.CreateDirectory(string.Format("{0}\\{1}", Directory.GetCurrentDirectory(), "Resources"));
            // Overwrite is true, so a copy changed by an earlier test is replaced instead of
            // causing an IOException.
            File.Copy(sSrcDataFile, sDestDataFile, true);
        }

        /// <summary>
        /// MSTest sets this through the TestContext property before a test runs; the tests here
        /// never read it.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }
        /// <summary>
        ///A test for TestCreateAndEditCity
        ///</summary>
        [TestMethod()]
        public void TestCreateAndEditCity()
        {
            // Uses the first country of the first continent that has any countries; First throws
            // if no continent has one, which fails the test before any save.
            IEditableCityViewModel newCity = InterfacesFactory.Instance.GetEditableCityViewModelForAdd(DataManager.Instance.GetAllContinents().Where(c => c.Countries.Count > 0).First().Countries.First().Id);
            Random rand = new Random();

            newCity.CityName = "New York";
            // Next(1000) returns 0 to 999, so the population lies between 8363710 and 8364709 and
            // usually differs between runs.
            newCity.Population = 8363710 + rand.Next(1000);
            // The offset goes from -5 here to -4 below, and -4 is the value that gets saved.
            newCity.TimeZone = -5;
            newCity.OnSaveCompleted += new OperationCompletedDelegate(OperationSaveCompleted);

            // First test time
            int nHours = newCity.GetCurrentTime().Hour;
            newCity.TimeZone += 1;
            DateTime dt = newCity.GetCurrentTime();
            // Adding one hour to the offset moves the hour by one and wraps at midnight. For
            // example, hour 23 at -5 becomes (23 + 1) % 24 = 0 at -4.
            Assert.IsTrue(dt.Hour == (nHours + 1) % 24, "Time zone not changed");
            // The time at the city is UTC plus its offset, whatever the machine's own time zone.
            Assert.IsTrue(Math.Abs((dt - DateTime.UtcNow.AddHours(newCity.TimeZone)).TotalMinutes) < 1, "Current time is not UTC plus the time zone");

            // Cleared before the save so that a true value can only come from
            // OperationSaveCompleted during this save.
            m_bOperationResult = false;

            SimpleOperationDelegate operation = newCity.Save;
            // The delegate is passed as AsyncState so that OperationCompleted can call EndInvoke
            // on the same delegate instance.
            operation.BeginInvoke(new AsyncCallback(OperationCompleted), operation);
            
            // Wait to complete
            bool bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            // WaitOne returns false when WaitTimeManager.Interval passes without a Set, which
            // means the callback never ran.
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            // Set by OperationCompleted when EndInvoke rethrows an exception from Save, or when
            // its own assert fails.
            Assert.IsNull(m_OperationException, "Save threw an exception");
            // The flag is read only after the wait, so it shows OnSaveCompleted only if that event
            // was raised before the callback set m_Event.
            Assert.IsTrue(m_bOperationResult, "Save didn't report success");

            // Persistence and cancel are checked once the view model reported success through
            // OnSaveCompleted.
            if (m_bOperationResult)
            {
                // Builds a second view model from the saved Id, so the comparisons below read the
                // stored data and not the view model that was filled in.
                IEditableCityViewModel editableCity = InterfacesFactory.Instance.GetEditableCityViewModelForEdit(newCity.Id);
                Assert.IsTrue(newCity.CityName == editableCity.CityName, "City name was not saved");
                Assert.IsTrue(newCity.Population == editableCity.Population, "Population was not saved");
                Assert.IsTrue(newCity.TimeZone == editableCity.TimeZone, "Time zone was not saved");

                // Change and check cancel
                editableCity.CityName = DateTime.Now.ToString();
                // Second is 0 to 59 and the saved population is above eight million, so this value
                // always differs from the saved one.
                editableCity.Population = DateTime.Now.Second;
                // Minute is 0 to 59 and the saved offset is -4, so the edited offset never matches
                // the saved one.
                editableCity.TimeZone = (short)DateTime.Now.Minute;
                // After Cancel, every edited field must again equal the value saved earlier, which
                // newCity still holds.
                editableCity.Cancel();
                Assert.IsTrue(newCity.CityName == editableCity.CityName, "City name was not changed in cancelation");
                Assert.IsTrue(newCity.Population == editableCity.Population, "Population was not changed in cancelation");
                Assert.IsTrue(newCity.TimeZone == editableCity.TimeZone, "Time zone was not changed in cancelation");
            }
        }
        private bool m_bOperationResult;
        private Exception m_OperationException;
        /// <summary>
        /// Target of OnSaveCompleted; it runs on whatever thread raises that event and stores the
        /// reported success for the waiting test.
        /// </summary>
        void OperationSaveCompleted(bool bSuccess)
        {
            m_bOperationResult = bSuccess;
        }
        void OperationCompleted(IAsyncResult result)
        {
            // The event is set only after EndInvoke has run; an exception it rethrows, or the
            // assert here raises, is kept for the waiting test instead of surfacing on the
            // thread-pool thread.
            try
            {
                // In an AsyncCallback the call has already finished, so this check normally
                // passes.
                if (result.IsCompleted)
                {
                    SimpleOperationDelegate handlerDestination = result.AsyncState as SimpleOperationDelegate;
                    // A failed assert throws here and the catch below records it like any other
                    // exception.
                    Assert.IsNotNull(handlerDestination, "Invalid object returned to callback");

                    // EndInvoke rethrows any exception that Save threw on the worker thread and
                    // releases the call's resources.
                    handlerDestination.EndInvoke(result);
                }
            }
            catch (Exception ex)
            {
                m_OperationException = ex;
            }
            finally
            {
                // Done in finally so the test thread is released even when EndInvoke or the assert
                // threw.
                m_Event.Set();
            }
        }

        /// <summary>
        ///A test for TestCreateAndEditCountry
        ///</summary>
        [TestMethod()]
        public void TestCreateAndEditCountry()
        {
            // Any continent can take a new country, so the first continent is used whether or not
            // it has countries.
            IEditableCountryViewModel newCountry = InterfacesFactory.Instance.GetEditableCountryViewModelForAdd(DataManager.Instance.GetAllContinents().First().Id);

            newCountry.CountryName = "France";
            newCountry.Size = 674843;
            newCountry.BirthRate = 2.02F;
            newCountry.OnSaveCompleted += new OperationCompletedDelegate(OperationSaveCompleted);

            // A fresh unsignaled event, so no earlier Set can end this test's wait early.
            m_Event = new AutoResetEvent(false);
            m_bOperationResult = false;
            SimpleOperationDelegate operation = newCountry.Save;
            operation.BeginInvoke(new AsyncCallback(OperationCompleted), operation);

            // Wait to complete
            bool bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            Assert.IsNull(m_OperationException, "Save threw an exception");
            Assert.IsTrue(m_bOperationResult, "Save didn't report success");

            if (m_bOperationResult)
            {
                // Check the save
                IEditableCountryViewModel editableVM = InterfacesFactory.Instance.GetEditableCountryViewModelForEdit(newCountry.Id);
                Assert.IsTrue(newCountry.CountryName == editableVM.CountryName, "Name wasn't saved");
                Assert.IsTrue(newCountry.Size == editableVM.Size, "Size wasn't saved");
                Assert.IsTrue(newCountry.BirthRate == editableVM.BirthRate, "Birth rate wasn't saved");


                // Change and check cancel
                editableVM.CountryName = DateTime.Now.ToString();
                // Minute is 0 to 59, far from the saved size of 674843, so the cancel check always
                // sees a real change.
                editableVM.Size = DateTime.Now.Minute;
                // Ticks divided by 2.54 is a very large number, so the float never equals the
                // saved 2.02.
                editableVM.BirthRate = (float)(DateTime.Now.Ticks / 2.54);
                editableVM.Cancel();
                Assert.IsTrue(newCountry.CountryName == editableVM.CountryName, "Name wasn't changed in cancelation");
                Assert.IsTrue(newCountry.Size == editableVM.Size, "Size wasn't changed in cancelation");
                Assert.IsTrue(newCountry.BirthRate == editableVM.BirthRate, "Birth rate wasn't changed in cancelation");
            }
        }

        /// <summary>
        ///A test for TestCreateAndEditContinent
        ///</summary>
        [TestMethod()]
        public void TestCreateAndEditContinent()
        {
            // A continent needs no parent Id, so the add view model is built without arguments.
            IEditableContinentViewModel newContinent = InterfacesFactory.Instance.GetEditableContinentViewModelForAdd();

            newContinent.ContinentName = "Asia";
            newContinent.NumberOfCountries = 47;
            newContinent.BestCityToBeIn = "Bangkok";
            newContinent.OnSaveCompleted += new OperationCompletedDelegate(OperationSaveCompleted);

            // Reset for the same reason as in the country test: only this save's callback may
            // release the wait.
            m_Event = new AutoResetEvent(false);
            m_bOperationResult = false;
            SimpleOperationDelegate operation = newContinent.Save;
            operation.BeginInvoke(new AsyncCallback(OperationCompleted), operation);

            // Wait to complete
            bool bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            Assert.IsNull(m_OperationException, "Save threw an exception");
            Assert.IsTrue(m_bOperationResult, "Save didn't report success");

            if (m_bOperationResult)
            {
                // Check the save
                IEditableContinentViewModel editableVM = InterfacesFactory.Instance.GetEditableContinentViewModelForEdit(newContinent.Id);
                Assert.IsTrue(newContinent.ContinentName == editableVM.ContinentName, "Name wasn't saved");
                Assert.IsTrue(newContinent.NumberOfCountries == editableVM.NumberOfCountries, "Number of countreis wasn't saved");
                Assert.IsTrue(newContinent.BestCityToBeIn == editableVM.BestCityToBeIn, "Best city to be in wasn't saved");

                // Change and check cancel
                editableVM.ContinentName = DateTime.Now.ToString();
                editableVM.NumberOfCountries = DateTime.Now.Minute;
                editableVM.BestCityToBeIn = DateTime.Now.ToString();
                // Cancel must restore all three fields to the saved values, which newContinent
                // still holds.
                editableVM.Cancel();
                Assert.IsTrue(newContinent.ContinentName == editableVM.ContinentName, "Name wasn't changed in cancelation");
                Assert.IsTrue(newContinent.NumberOfCountries == editableVM.NumberOfCountries, "Number of countreis wasn't changed in cancelation");
                Assert.IsTrue(newContinent.BestCityToBeIn == editableVM.BestCityToBeIn, "Best city to be in wasn't changed in cancelation");

            }
        }

        /// <summary>
        /// Handler for the change events subscribed in TestReadOnlyViewModels. It sets the same
        /// event the removal waits use, so a change event raised during a removal also ends that
        /// wait.
        /// </summary>
        void DataChanged()
        {
            m_Event.Set();
        }
        /// <summary>
        ///A test for TestReadOnlyViewModels
        ///</summary>
        [TestMethod()]
        public void TestReadOnlyViewModels()
        {
            // Get the continent
            Continent continent = DataManager.Instance.GetAllContinents().First();

            // Create cotinents view model
            IContinentsListViewModel continentsVM = InterfacesFactory.Instance.GetContinentsListViewModel();
            // Finds the view model by the model's Id; First throws if the list view model leaves
            // out that continent.
            IReadOnlyContinentViewModel continentVM = continentsVM.Continents.First(c => c.Id == continent.Id);
            continentVM.OnBestCityToBeInChanged += new SimpleOperationDelegate(DataChanged);

            // The view model must expose exactly as many child countries as the model continent
            // holds.
            Assert.IsTrue(continentVM.Countries.Count == continent.Countries.Count, "Invalid number of countries in continent view model");
            // Try to change the view model
            bool bExceptionCaught = false;
            try
            {
                // Each setter on a read-only view model must throw; the catch accepts any
                // exception type, and only a setter that returns normally fails the test.
                continentVM.NumberOfCountries = DateTime.Now.Second;
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change number of countries");
            }
            bExceptionCaught = false;
            try
            {
                continentVM.ContinentName = DateTime.Now.ToString();
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change name");
            }
            bExceptionCaught = false;
            try
            {
                continentVM.BestCityToBeIn = DateTime.Now.ToString();
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change best city to live in");
            }

            // Get the country
            Country country = continent.Countries.First();
            // The country is looked up through the continent view model, which also checks that
            // the view model hierarchy matches the model by Id.
            IReadonlyCountryViewModel countryVM = continentVM.Countries.First(c => c.Id == country.Id);
            countryVM.OnBirthRateChanged += new SimpleOperationDelegate(DataChanged);
            // Compares the model's city count with what the country view model exposes.
            Assert.IsTrue(country.Cities.Count == countryVM.Cities.Count, "Invalid number of cities");
            
            // Try to change the view model
            bExceptionCaught = false;
            try
            {
                countryVM.CountryName = DateTime.Now.ToString();
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change country name");
            }
            bExceptionCaught = false;
            try
            {
                 // Same pattern as the continent setters: returning normally means the view model
                 // accepted a write and the test fails.
                 countryVM.Size = DateTime.Now.Second ;
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change country size");
            }
            bExceptionCaught = false;
            try
            {
                countryVM.BirthRate = (float)(DateTime.Now.Second / 1.01);
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change countries birth rate");
            }

            // Get the city
            City city = country.Cities.First();
            // Same lookup at city level, by the Id of the model's first city.
            IReadOnlyCityViewModel cityVM = countryVM.Cities.First(c => c.Id == city.Id);
            bExceptionCaught = false;
            try
            {
                cityVM.CityName = DateTime.Now.ToString();
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change city name");
            }
            bExceptionCaught = false;
            try
            {
                cityVM.Population = DateTime.Now.Second;
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change city population");
            }
            bExceptionCaught = false;
            try
            {
                // The short cast keeps the value in the TimeZone type, and any value must be
                // rejected.
                cityVM.TimeZone = (short)DateTime.Now.Second;
            }
            catch (Exception)
            {
                bExceptionCaught = true;
            }
            if (!bExceptionCaught)
            {
                Assert.Fail("Managed to change city time zone");
            }

            // Try to remove each 
            RemoveObjectDelegate operation = continentsVM.RemoveGeographicObject;
            // Runs RemoveGeographicObject(cityVM) on a thread-pool thread and passes the delegate
            // as state for RemoveOperationCompleted.
            operation.BeginInvoke(cityVM, new AsyncCallback(RemoveOperationCompleted), operation); 
            bool bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            Assert.IsNull(m_OperationException, "Removing the city threw an exception");
            // Reads the Country model fetched before the removal, so this passes only if the
            // removal is visible through that same object.
            Assert.IsNull(country.Cities.FirstOrDefault(c => c.Id == city.Id), "Failed removing city from view model");

            operation = continentsVM.RemoveGeographicObject;
            operation.BeginInvoke(countryVM, new AsyncCallback(RemoveOperationCompleted), operation);
            bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            Assert.IsNull(m_OperationException, "Removing the country threw an exception");
            // The continent model is fetched again before its country list is checked.
            continent = DataManager.Instance.GetContinent(continent.Id);
            Assert.IsNull(continent.Countries.FirstOrDefault(c => c.Id == country.Id), "Failed removing country from view model");

            operation = continentsVM.RemoveGeographicObject;
            operation.BeginInvoke(continentVM, new AsyncCallback(RemoveOperationCompleted), operation);
            bSignaled = m_Event.WaitOne(WaitTimeManager.Interval);
            Assert.IsTrue(bSignaled, "Operation didn't complete");
            Assert.IsNull(m_OperationException, "Removing the continent threw an exception");
            // A new list view model is built, so the check sees the data after the removal and not
            // the earlier list.
            continentsVM = InterfacesFactory.Instance.GetContinentsListViewModel();
            Assert.IsNull(continentsVM.Continents.FirstOrDefault(c => c.Id == continent.Id), "Failed removing continent from view model");
        }

        /// <summary>
        ///A test for TestRefresh
        ///</summary>
        [TestMethod()]
        public void TestRefresh()
        {
            // Starts from the copied data file, whatever earlier tests left in memory.
            DataManager.Instance.LoadDataFromStorage();
            // View models are built after the reload, so they start from the copied file.
            IContinentsListViewModel continentsVM = InterfacesFactory.Instance.GetContinentsListViewModel();
            IReadOnlyContinentViewModel continentVM = continentsVM.Continents.First();
            IReadonlyCountryViewModel countryVM = continentVM.Countries.First();

            // The new country goes under continentVM, and the city below goes under its first
            // country.
            IEditableCountryViewModel newCountry = InterfacesFactory.Instance.GetEditableCountryViewModelForAdd(continentVM.Id);
            newCountry.CountryName = "Spain";
            newCountry.Size = 505990;
            newCountry.BirthRate = 7.1F;
            // Save is called directly here, so it runs on the test thread with no callback or
            // wait.
            newCountry.Save();
            IEditableCityViewModel newCity = InterfacesFactory.Instance.GetEditableCityViewModelForAdd(countryVM.Id);
            newCity.CityName = "Munich";
            newCity.Population = 1488000;
            newCity.TimeZone = 1;
            newCity.Save();

            // A view model built before the save must not show the new country or city yet; its
            // lists are fixed until Refresh is called.
            Assert.IsNull(continentVM.Countries.FirstOrDefault(c => c.Id == newCountry.Id), "Country shown before refresh");
            Assert.IsNull(countryVM.Cities.FirstOrDefault(c => c.Id == newCity.Id), "City shown before refresh");
            // Refresh rebuilds the child lists from the current data, so the new country and city
            // must now appear.
            continentVM.Refresh();
            countryVM.Refresh();
            Assert.IsNotNull(continentVM.Countries.FirstOrDefault(c => c.Id == newCountry.Id), "Country not shown after refresh");
            Assert.IsNotNull(countryVM.Cities.FirstOrDefault(c => c.Id == newCity.Id), "City not shown after refresh");
        }

        /// <summary>
        ///A test for TestRemoveContinentWithCountries
        ///</summary>
        [TestMethod()]
        public void TestRemoveContinentWithCountries()
        {
            DataManager.Instance.LoadDataFromStorage();
            // Picks a continent that has countries, so the removal has children to cascade to;
            // First throws if none exists.
            Continent continent = DataManager.Instance.GetAllContinents().First(c => c.Countries.Count > 0);
            // ToArray runs the query now, so the Ids are captured before the removal changes the
            // model lists.
            Guid[] countryIds = continent.Countries.Select(c => c.Id).ToArray();
            Guid[] cityIds = continent.Countries.SelectMany(c => c.Cities).Select(c => c.Id).ToArray();
            IContinentsListViewModel continentsVM = InterfacesFactory.Instance.GetContinentsListViewModel();
            IReadOnlyContinentViewModel continentVM = continentsVM.Continents.First(c => c.Id == continent.Id);
            // Kept so that its Refresh can be checked after its continent is gone.
            IReadonlyCountryViewModel countryVM = continentVM.Countries.First();

            // Called directly, so the removal is finished when this returns.
            continentsVM.RemoveGeographicObject(continentVM);

            // GetCountry and GetCity must return null for every child of the removed continent.
            Assert.IsTrue(countryIds.All(id => DataManager.Instance.GetCountry(id) == null), "A country of the removed continent remains");
            Assert.IsTrue(cityIds.All(id => DataManager.Instance.GetCity(id) == null), "A city of the removed continent remains");
            // The removal must also have reached the saved file.
            DataManager.Instance.LoadDataFromStorage();
            // After reloading from the file, a removed continent must not be found.
            Assert.IsNull(DataManager.Instance.GetContinent(continent.Id), "The continent was not saved as removed");
            Assert.IsTrue(countryIds.All(id => DataManager.Instance.GetCountry(id) == null), "A country of the removed continent was not saved as removed");
            Assert.IsTrue(cityIds.All(id => DataManager.Instance.GetCity(id) == null), "A city of the removed continent was not saved as removed");
            // Views of the removed continent and country refresh to empty lists.
            continentVM.Refresh();
            countryVM.Refresh();
            // Both view models must show empty lists after Refresh, with no exception, even though
            // their objects no longer exist.
            Assert.AreEqual(0, continentVM.Countries.Count, "Countries shown for a removed continent");
            Assert.AreEqual(0, countryVM.Cities.Count, "Cities shown for a removed country");
        }

        /// <summary>
        /// Has the same signature as RemoveGeographicObject, so that method can be assigned to it
        /// and run through BeginInvoke and EndInvoke.
        /// </summary>
        internal delegate void RemoveObjectDelegate(IReadOnlyViewModel obj);
        /// <summary>
        /// Same pattern as OperationCompleted: EndInvoke is called on the delegate passed as
        /// AsyncState, any exception is kept, then the event is set.
        /// </summary>
        void RemoveOperationCompleted(IAsyncResult result)
        {
            try
            {
                if (result.IsCompleted)
                {
                    RemoveObjectDelegate handlerDestination = result.AsyncState as RemoveObjectDelegate;
                    Assert.IsNotNull(handlerDestination, "Invalid object returned to callback");

                    // EndInvoke rethrows any exception from RemoveGeographicObject; the catch
                    // stores it for the test's IsNull check.
                    handlerDestination.EndInvoke(result);
                }
            }
            catch (Exception ex)
            {
                m_OperationException = ex;
            }
            finally
            {
                // Set in finally so the waiting test is released whether or not the removal threw.
                m_Event.Set();
            }
        }
    }
}
