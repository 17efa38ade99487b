/*
 * Stores the measured outcome of one finished race: win flag, time, drift share, nitro token
 * counts, combo, fails, opponent distance, income and frame rate. It has no logic.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;

namespace Game.Documents
{
	[Serializable]
	public class RaceResult
	{
        public RaceResult()
        {
        }

        public bool Won { get; set; }
        public float TotalSeconds { get; set; }
        public float DriftPercent { get; set; }
        public int NitroTokensSuccess { get; set; }
        public int NitroTokensTotal { get; set; }
        public float SecondsInUberNitro { get; set; }
        public int MaxCombo { get; set; }
        public int Fails { get; set; }
        public float OpponentDistance { get; set; }
        public int RaceIncome { get; set; }
        public float FramesPerSecond { get; set; }
	}
}
