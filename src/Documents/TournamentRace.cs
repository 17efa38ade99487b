/*
 * Describes one offered race, with its Race, reward, fuel cost and opponent car, plus
 * per-difficulty upgrade thresholds and enemy offsets. GetRandom builds a race from those whose
 * progress window contains the user's current progress. GenerateTournamentOpponent then rebuilds
 * the opponent from the user's own car and writes the chosen difficulty into the Race.
 * GetDifficulty repeats that difficulty ladder without changing anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AlleTroPlatform.DesignPatterns;
using Game.Managers;

namespace Game.Documents
{
    [Serializable]
    public class TournamentRace
    {
        /// <summary>
        /// Only the parameterless constructor keeps this true; the other constructors default it to
        /// false.
        /// </summary>
        private bool _isTournament = true;
        /// <summary>
        /// -1 means the race was not picked by index from the available list.
        /// </summary>
        private int _randomIndex = -1;

        public TournamentRace() { }

        public TournamentRace(Race race, int reward, int fuelCost, CarClass opponentCar, bool isTournament = false, int randomIndex = -1)
        {
            this.Race = race;
            this.Reward = reward;
            this.FuelCost = fuelCost;
            this.OpponentCar = opponentCar;
            _isTournament = isTournament;
            _randomIndex = randomIndex;
        }

        public TournamentRace(string raceName, int reward, int fuelCost, CarClass opponentCar, bool isTournament = false, int randomIndex = -1)
        {
            // The race is resolved by name through DocumentManager, so that manager must already
            // hold its race list.
            this.Race = DocumentManager.Instance.GetRace(raceName);
            this.Reward = reward;
            this.FuelCost = fuelCost;
            this.OpponentCar = opponentCar;
            _isTournament = isTournament;
            _randomIndex = randomIndex;
        }

        public Race Race { get; set; }
        public int Reward { get; set; }
        public int FuelCost { get; set; }
        public CarClass OpponentCar { get; set; }
        public int UpgradesLimitHard { get; set; }
        public int UpgradesLimitMedium { get; set; }
        public int UpgradesLimitEasy { get; set; }
        public int EnemyOffsetImpossible { get; set; }
        public int EnemyOffsetHard { get; set; }
        public int EnemyOffsetMedium { get; set; }
        public int EnemyOffsetEasy { get; set; }
        public CarAIParameters OpponentCarAIParameters { get; set; }

        public bool IsTournament { get { return _isTournament; } }
        public int RandomIndex { get { return _randomIndex; } }

        public override string ToString()
        {
            string retString = string.Empty;
            // Race and OpponentCar must be non-null here, or the ToString calls on them throw.
            retString = retString + "Race: [" + this.Race.ToString() + "]\n";
            retString = retString + "Reward: " + this.Reward.ToString() + "\n";
            retString = retString + "FuelCost: " + this.FuelCost.ToString() + "\n";
            retString = retString + "OpponentCar: " + this.OpponentCar.ToString() + "\n";
            return retString;
        }

        public static TournamentRace GetRandom(int reward, int fuelCost, CarClass opponentCar)
        {
            List<Race> races = GetAvailableRandomRaces();
            // The integer overload of Random.Range excludes its max, so this yields 0 to Count-1.
            // At least one race must be available for the indexing below to succeed.
            int randomIndex = UnityEngine.Random.Range(0, races.Count);
            Race race = races[randomIndex];
            // The index is kept so the other overload can rebuild the same pick.
            return new TournamentRace(race, reward, fuelCost, opponentCar, false, randomIndex);
        }

        public static TournamentRace GetRandom(int randomIndex, int reward, int fuelCost, CarClass opponentCar)
        {
            List<Race> races = GetAvailableRandomRaces();
            // The index refers to the filtered list. It names the same race only while user
            // progress and the race documents give the same list.
            Race race = races[randomIndex];
            return new TournamentRace(race, reward, fuelCost, opponentCar, false, randomIndex);
        }

        /// <summary>
        /// Thresholds are checked in order and assume Hard &lt; Medium &lt; Easy. With limits 10,
        /// 20 and 30, a car with 15 total upgrades fails &lt; 10 and passes &lt; 20, giving
        /// difficulty 2 and EnemyOffsetHard. With 35 upgrades it falls to difficulty 0.
        /// </summary>
        public void GenerateTournamentOpponent(CarInstance userCar)
        {
            int totalUpgrades = userCar.GetTotalUpgradesLevel();
            CarGameValues userGameValues = userCar.GetCarGameValuesWithCurrentUpgrades();
            int difficulty;
            int offset;

            if (totalUpgrades < UpgradesLimitHard)
            {
                difficulty = 3;     //IMPOSSIBLE
                offset = EnemyOffsetImpossible;
            }
            else if (totalUpgrades < UpgradesLimitMedium)
            {
                difficulty = 2;     //HARD
                offset = EnemyOffsetHard;
            }
            else if (totalUpgrades < UpgradesLimitEasy)
            {
                difficulty = 1;     //MEDIUM
                offset = EnemyOffsetMedium;
            }
            else
            {
                difficulty = 0;     //EASY (Always win)
                offset = EnemyOffsetEasy;
            }

            //Steal user game values and apply the offset
            CarGameValues opponentGameValues = userGameValues.GetNewCarGameValuesWithOffset(offset);

            //Erase all upgrades, put all game values there
            CarUpgradeLevel basicUpgradeLevel = new CarUpgradeLevel();
            basicUpgradeLevel.GameValues = opponentGameValues;

            CarUpgrade basicUpgrade = new CarUpgrade();
            basicUpgrade.ClassId = "base";
            basicUpgrade.Levels = new List<CarUpgradeLevel>();
            basicUpgrade.Levels.Add(basicUpgradeLevel);
            // The whole dictionary is replaced, so any upgrades the opponent car had are dropped.
            // The offset values become its single "base" level.
            this.OpponentCar.Upgrades = new Dictionary<string, CarUpgrade>();
            this.OpponentCar.Upgrades.Add(basicUpgrade.ClassId, basicUpgrade);

            // When the race came from GetRandom, this object is the same instance held in
            // DocumentManager.RacesList, so the shared race document is changed.
            this.Race.Difficulty = difficulty;
        }

        /// <summary>
        /// This must stay in step with the ladder in GenerateTournamentOpponent, or the shown
        /// difficulty and the generated opponent disagree.
        /// </summary>
        public int GetDifficulty(CarInstance userCar)
        {
            int totalUpgrades = userCar.GetTotalUpgradesLevel();

            if (totalUpgrades < UpgradesLimitHard)
            {
                return 3;     //IMPOSSIBLE
            }
            else if (totalUpgrades < UpgradesLimitMedium)
            {
                return 2;     //HARD
            }
            else if (totalUpgrades < UpgradesLimitEasy)
            {
                return 1;     //MEDIUM
            }
            else
            {
                return 0;     //EASY (Always win)
            }
        }

        private static List<Race> GetAvailableRandomRaces()
        {
            int userProgress = UserManager.Instance.UserProgress;
            List<Race> availableRaces = new List<Race>();

            foreach (Race currentRace in DocumentManager.Instance.RacesList)
            {
                // MinProgress is inclusive and MaxProgress exclusive. With Min 2 and Max 5,
                // progress 2, 3 and 4 qualify, but 5 does not.
                if (userProgress >= currentRace.MinProgress && userProgress < currentRace.MaxProgress)
                {
                    availableRaces.Add(currentRace);
                }
            }

            return availableRaces;
        }
    }
}
