using UnityEngine;
using System.IO;
using Newtonsoft.Json;
using AlleTroPlatform.DesignPatterns;
using Game.Documents;

namespace Game.Managers
{
    /// <summary>
    /// Holds the current profile. When it starts it loads the saved one, or makes and saves a new
    /// default profile.
    /// </summary>
    public class UserManager : Singleton<UserManager>
    {
        private const string UserFileName = "User.json";

        private User _user;

        private void Awake()
        {
            string path = Path.Combine(Application.persistentDataPath, UserFileName);
            if (File.Exists(path))
            {
                _user = JsonConvert.DeserializeObject<User>(File.ReadAllText(path));
            }
            else
            {
                _user = User.GetNewDefaultUser();
                File.WriteAllText(path, JsonConvert.SerializeObject(_user));
            }
        }

        public User User
        {
            get { return _user; }
        }

        /// <summary>
        /// The sum of the completed steps of all the tournaments.
        /// </summary>
        public int UserProgress
        {
            get
            {
                int progress = 0;
                foreach (int steps in _user.TournamentsCompletedSteps)
                {
                    progress += steps;
                }
                return progress;
            }
        }

        public bool UserSettingsSound
        {
            get { return _user.Settings.Sound; }
        }

        public bool UserSettingsMusic
        {
            get { return _user.Settings.Music; }
        }
    }
}
