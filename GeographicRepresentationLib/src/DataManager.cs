/*
 * Holds the whole continent, country and city tree in memory as a process-wide singleton, and
 * reads and writes it as a serialized list of continents in one XML file. Three dictionaries index
 * every loaded continent, country and city by id, so lookups need no walk through the tree. Each
 * save writes the continent list and then reloads the file, which rebuilds all three dictionaries
 * with new object instances. A caller that kept an earlier instance therefore holds an object that
 * is no longer in the dictionaries. Removals cascade downward: a continent removes its countries,
 * a country removes its cities, and each step saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeographicRepresentation.Lib.Model;
using System.Xml.Serialization;
using System.IO;

namespace GeographicRepresentation.Lib
{
    public class DataManager
    {
        /// <summary>
        /// Relative path, so it resolves against the process's current directory rather than the
        /// assembly's location.
        /// </summary>
        public const string DATA_FILE_NAME = @"Resources\data.xml";
        /// <summary>
        /// Index of the top-level continents by Id. Its Values are what SaveDataIntoStorage writes,
        /// so a continent missing from here is dropped from the file.
        /// </summary>
        private Dictionary<Guid, Continent> m_ContinentsHash;
        /// <summary>
        /// Index of every country found under a loaded continent. Only LoadDataFromStorage fills
        /// it; no add method does.
        /// </summary>
        private Dictionary<Guid, Country> m_CountriesHash;
        /// <summary>
        /// Index of every city found under a loaded country, filled the same way as the country
        /// index.
        /// </summary>
        private Dictionary<Guid, City> m_CitiesHash;
        private static DataManager m_Instance;
        
        public static DataManager Instance
        {
            get {
                // Created lazily on first access. The constructor reads the file, so the first
                // call to Instance can throw if the file is absent.
                if (m_Instance == null)
                {
                    m_Instance = new DataManager();
                }

                return m_Instance;}
        }
        
        private DataManager()
        {
            m_ContinentsHash = new Dictionary<Guid, Continent>();
            m_CountriesHash = new Dictionary<Guid, Country>();
            m_CitiesHash = new Dictionary<Guid, City>();

            LoadDataFromStorage();
        }

        public void LoadDataFromStorage()
        {
            // FileMode.Open requires the file to exist, and this constructor sits outside the try,
            // so a missing file throws to the caller.
            using (FileStream fs = new FileStream(DATA_FILE_NAME, FileMode.Open))
            {
                // Deserialization runs before the dictionaries are cleared, so unreadable or empty
                // content leaves the previous contents in place. A duplicate id makes
                // Dictionary.Add throw after the clear; that exception is swallowed too, leaving
                // the dictionaries filled only up to the duplicate.
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Continent>));
                    List<Continent> continents = (List<Continent>)xmlSerializer.Deserialize(fs);

                    // clear the hashes
                    m_ContinentsHash.Clear();
                    m_CountriesHash.Clear();
                    m_CitiesHash.Clear();

                    // generate the hashes
                    foreach (Continent continent in continents)
                    {
                        m_ContinentsHash.Add(continent.Id, continent);

                        foreach (Country country in continent.Countries)
                        {
                            m_CountriesHash.Add(country.Id, country);

                            foreach (City city in country.Cities)
                            {
                                m_CitiesHash.Add(city.Id, city);
                            }
                        }
                    }
                }
                catch
                {
                    // most probably, empty content
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }
            }
        }

        /// <summary>
        /// Serializes the continent dictionary, which carries countries and cities through each
        /// continent's lists. It then reloads so the country and city dictionaries pick up children
        /// that were added directly to those lists.
        /// </summary>
        public void SaveDataIntoStorage()
        {
            // update the data objects from the data hash
            List<Continent> continents = m_ContinentsHash.Values.ToList();

            // FileMode.Create truncates an existing file. A serialization failure is swallowed,
            // and the reload below still runs on whatever was written.
            using (FileStream fs = new FileStream(DATA_FILE_NAME, FileMode.Create))
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Continent>));
                    xmlSerializer.Serialize(fs, continents);
                }
                catch
                {
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }
            }

            LoadDataFromStorage();
        }

        /// <summary>
        /// Returns a new list on each call, but the continent objects in it are the dictionary's
        /// own instances.
        /// </summary>
        public List<Continent> GetAllContinents()
        {
            return m_ContinentsHash.Values.ToList();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, as GetCountry and GetCity also do.
        /// </summary>
        public Continent GetContinent(Guid continentId)
        {
            Continent continent = null;

            m_ContinentsHash.TryGetValue(continentId, out continent);

            return continent;
        }
        public Country GetCountry(Guid countryId)
        {
            Country country = null;

            m_CountriesHash.TryGetValue(countryId, out country);

            return country;
        }
        public City GetCity(Guid cityId)
        {
            City city = null;

            m_CitiesHash.TryGetValue(cityId, out city);

            return city;
        }

        /// <summary>
        /// Ignores an id that is already present and does not save; the caller writes the file
        /// afterwards. The continent's countries and cities reach the other dictionaries only on
        /// the reload that follows a save.
        /// </summary>
        public void AddContinent(Continent continent)
        {
            Continent dummy;
            if (!m_ContinentsHash.TryGetValue(continent.Id, out dummy))
            {
                m_ContinentsHash.Add(continent.Id, continent);
            }
        }

        public void RemoveContinent(Guid continentId)
        {
            Continent continent;
            if (m_ContinentsHash.TryGetValue(continentId, out continent))
            {
                // remove all countries associated with this continent
                for (int i = continent.Countries.Count - 1; i > -1; i--)
                {
                    this.RemoveCountry(continent.Countries[i].Id);
                }

                // remove the continent itself
                m_ContinentsHash.Remove(continent.Id);

                // Removing the continent from the dictionary is what drops it from the file, since
                // saving serializes the dictionary's values.
                SaveDataIntoStorage();
            }
        }

        /// <summary>
        /// An unknown id does nothing, not even a save.
        /// </summary>
        public void RemoveCountry(Guid countryId)
        {
            Country country;
            if (m_CountriesHash.TryGetValue(countryId, out country))
            {
                // remove all cities associated with this country
                for (int i = country.Cities.Count - 1; i > -1; i--)
                {
                    this.RemoveCity(country.Cities[i].Id);
                }

                // remove the country itself from the hash first
                m_CountriesHash.Remove(country.Id);

                // remove it from the item in the continents hash, as well                
                Continent continent = m_ContinentsHash.Values.Where(c => (c.Countries.FirstOrDefault(d => d.Id == country.Id) != null)).FirstOrDefault();
                // The owner was found by scanning every continent's Countries for this id. The
                // first match is taken, and a country that no continent lists yields null.
                if (continent != null)
                {
                    continent.Countries.Remove(continent.Countries.First(c => c.Id == country.Id));
                }

                SaveDataIntoStorage();
            }
        }

        /// <summary>
        /// Unlike the two removals above, this one saves even when the id is unknown, because the
        /// save sits outside the if.
        /// </summary>
        public void RemoveCity(Guid cityId)
        {
            City city;
            if (m_CitiesHash.TryGetValue(cityId, out city))
            {
                // remove the city itself from the hash first
                m_CitiesHash.Remove(city.Id);

                // remove it from the item in the countries hash, as well
                Country country = m_CountriesHash.Values.Where(c => (c.Cities.FirstOrDefault(d => d.Id == city.Id) != null)).FirstOrDefault();
                if (country != null)
                {                
                    country.Cities.Remove(country.Cities.First(c => c.Id == city.Id));
                }
            }

            SaveDataIntoStorage();
        }
    }
}
