using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using AlleTroPlatform.DesignPatterns;
using Game.Documents;

namespace Game.Managers
{
    /// <summary>
    /// Loads the game's documents from Resources when it starts: the global parameters, the races
    /// list and the localized texts.
    /// </summary>
    public class DocumentManager : Singleton<DocumentManager>
    {
        private GlobalParameters _globalParameters;
        private List<Race> _racesList;
        private Dictionary<string, string> _localizedStrings;

        private void Awake()
        {
            _globalParameters = LoadDocument<GlobalParameters>("Documents/GlobalParameters");
            _racesList = LoadDocument<List<Race>>("Documents/Races");
            _localizedStrings = LoadDocument<Dictionary<string, string>>("Documents/Localization");
        }

        /// <summary>
        /// Read from the instance, so the documents are loaded on first use.
        /// </summary>
        public static GlobalParameters GlobalParameters
        {
            get { return Instance._globalParameters; }
        }

        public List<Race> RacesList
        {
            get { return _racesList; }
        }

        /// <summary>
        /// Null when no race has that id.
        /// </summary>
        public Race GetRace(string raceId)
        {
            return _racesList.Find(race => race.RaceId == raceId);
        }

        /// <summary>
        /// Throws when the key is not in the localized texts.
        /// </summary>
        public string GetLocalizedString(string key)
        {
            return _localizedStrings[key];
        }

        private static T LoadDocument<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(path).text);
        }
    }
}
