using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Game.Managers;

namespace Game.Documents
{
	/// <summary>
	/// The saved player profile. Json.NET fills it through the private constructor and the public
	/// properties.
	/// </summary>
	[Serializable]
    public class User
	{
        #region Enums

        /// <summary>
        /// Values may be stored as numbers, so renumbering or reordering breaks saved tutorial
        /// progress.
        /// </summary>
        public enum TutorialStep
        {
            INGAME1 = 0,
            MENUS1 = 1,
            INGAME2 = 2,
            MENUS2 = 3,
            NONE = 4
        }

        #endregion

        #region Private members

        private Guid _userGuid;
        private string _name;
        private int _fuel;
        private int _coins;
        private UserSettings _settings;
        private TutorialStep _currentTutorial;
        private string _carModel;
        private DateTime _lastRefillDate;
        private bool _pendingMessageTournamentCompleted; //A flag to know if we should give to option to watch a video and get fuel back
        private bool _pendingMessageGameCompleted; //A flag to know if we are sending the game to celebrate the end of levels
        private Dictionary<string, CarInstance> _boughtCars; //dictionary key = CarClass.ClassId
        private List<int> _tournamentsCompletedSteps; //defines the progress in all the tournaments (only increments)
        private int _raceCounter; //A counter of races won, displayed in PersonalCave

        #endregion

        #region Constructor

        /// <summary>
        /// Do not use, i need this so Json.NET can use it, making all members private was not working (it can access them but don't know why they are not serialized)
        /// </summary>
        [JsonConstructor]
        private User()
        {

        }

        #endregion

        #region Public members
        
        public Guid UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public int Fuel { get { return _fuel; } set { _fuel = value; } }
        public int Coins { get { return _coins; } set { _coins = value; } }
        /// <summary>
        /// Created on first read so a profile saved without settings never yields null here.
        /// Assigning null is allowed but is replaced again on the next read.
        /// </summary>
        public UserSettings Settings { get { if (_settings == null) { _settings = new UserSettings(); } return _settings; } set { _settings = value; } }
        public TutorialStep CurrentTutorial { get { return _currentTutorial; } set { _currentTutorial = value; } }
        public string CarModel { get { return _carModel; } set { _carModel = value; } }
        /// <summary>
        /// Each key is a CarClass.ClassId. A second car with the same id cannot be added.
        /// </summary>
        public Dictionary<string, CarInstance> BoughtCars { get { return _boughtCars; } set { _boughtCars = value; } }
        public List<int> TournamentsCompletedSteps { get { return _tournamentsCompletedSteps; } set { _tournamentsCompletedSteps = value; } }

        public DateTime LastRefillDate { get { return _lastRefillDate; } set { _lastRefillDate = value; } }
        public bool PendingMessageTournamentCompleted { get { return _pendingMessageTournamentCompleted; } set { _pendingMessageTournamentCompleted = value; } }
        public bool PendingMessageGameCompleted { get { return _pendingMessageGameCompleted; } set { _pendingMessageGameCompleted = value; } }

        public int RaceCounter { get { return _raceCounter; } set { _raceCounter = value; } }

        /// <summary>
        /// Only entry point for a fresh profile; the starting values come from the global
        /// parameters.
        /// </summary>
        public static User GetNewDefaultUser()
        {
            User user = new User();
            user._userGuid = System.Guid.NewGuid();
            user._name = DocumentManager.GlobalParameters.StartUserName;
            user._fuel = DocumentManager.GlobalParameters.StartFuel;
            user._coins = DocumentManager.GlobalParameters.StartCoins;
            user._settings = new UserSettings();
            user._currentTutorial = User.TutorialStep.INGAME1;
            user._carModel = DocumentManager.GlobalParameters.StartCarModel;
            // Local time, not UTC; refill timing compares against this value.
            user._lastRefillDate = DateTime.Now;
            user._pendingMessageTournamentCompleted = false;
            user._pendingMessageGameCompleted = false;

            user._boughtCars = new Dictionary<string, CarInstance>();
            user._tournamentsCompletedSteps = new List<int>();
            user._raceCounter = 0;

            return user;
        }

        #endregion

        #region Subclasses

        [Serializable]
        public class UserSettings
        {
            public UserSettings()
            {
                this.Music = true;
                this.Sound = true;
                this.Notifications = true;
            }

            public bool Music { get; set; }
            public bool Sound { get; set; }
            public bool Notifications { get; set; }
        }
        #endregion
    }
}
