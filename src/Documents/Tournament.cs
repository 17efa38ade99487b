/*
 * Names a tournament and keeps its ordered race list. GetTournamentRace fetches a race by
 * zero-based index, and ToString prints the name and then each race's text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.Documents
{
    public class Tournament
    {
        public Tournament()
        {
        }

        public string Name { get; set; }
        public List<TournamentRace> RacesList { get; set; }

        public TournamentRace GetTournamentRace(int raceNumber)
        {
            // An index equal to or past Count returns null. A negative index reaches the list
            // indexer, which throws.
            if (raceNumber >= RacesList.Count)
            {
                return null;
            }

            return RacesList[raceNumber];
        }

        public override string ToString()
        {
            string retString = string.Empty;
            retString = retString + "TournamentName: " + this.Name.ToString() + "\n";
            foreach (TournamentRace currentRace in RacesList)
            {
                retString = retString + currentRace.ToString();
            }
            return retString;
        }
    }
}
