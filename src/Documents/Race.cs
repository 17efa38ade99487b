/*
 * Holds one race definition: scene, circuit and pattern identifiers, a difficulty, a starting
 * speed and a progress window that TournamentRace filters on. ToString prints every public
 * property value by reflection.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;

namespace Game.Documents
{
	[Serializable]
	public class Race
	{
        public Race()
		{
        }

        public override string ToString()
        {
            string returnString = string.Empty;
            // The typeof(Race) lookup means subclass properties are not printed, and .NET does not
            // guarantee the order GetProperties returns.
            System.Reflection.PropertyInfo[] properties = typeof(Game.Documents.Race).GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                if (i != 0)
                {
                    returnString += ",\t";
                }
                // A null property adds nothing, because concatenating null with a string yields an
                // empty piece.
                returnString += string.Empty + properties[i].GetValue(this, null);
            }
            return returnString;
        }

        public string RaceId { get; set; }
        public string Scene { get; set; }
        public string Circuit { get; set; }
        public string Pattern { get; set; }
        public int Difficulty { get; set; }
        public float InitSpeed { get; set; }
        public int MinProgress { get; set; }
        public int MaxProgress { get; set; }
	}
}
