using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Game;
using Game.Documents;
using Game.Managers;
using Xunit;

// The engine stand-in and the singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DocumentsTests
{
    [Fact]
    public void EveryLocalizedTextComesFromTheDocument()
    {
        string document = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Documents", "Localization.json"));
        IEnumerable<string> texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(document).Values;
        IEnumerable<string> read = typeof(GlobalConstants).GetProperties(BindingFlags.Public | BindingFlags.Static).Select(property => (string)property.GetValue(null));

        Assert.Equal(texts.OrderBy(text => text), read.OrderBy(text => text));
        Assert.Equal("You won!", GlobalConstants.Text_InGame_YouWon);
    }

    [Fact]
    public void ProfileStartsFromTheGlobalParametersAndIsSavedAndLoaded()
    {
        User user = User.GetNewDefaultUser();
        Assert.Equal(("Player", 10, 500, "car_01"), (user.Name, user.Fuel, user.Coins, user.CarModel));
        Assert.Equal(User.TutorialStep.INGAME1, user.CurrentTutorial);

        user.TournamentsCompletedSteps.AddRange(new[] { 2, 3 });
        user.BoughtCars.Add("car_01", new CarInstance { CarClass = new CarClass { ClassId = "car_01" } });
        user.Settings.Music = false;
        string json = JsonConvert.SerializeObject(user);
        User copy = JsonConvert.DeserializeObject<User>(json);
        Assert.Equal(user.UserGuid, copy.UserGuid);
        Assert.Equal(json, JsonConvert.SerializeObject(copy));

        string path = Path.Combine(Application.persistentDataPath, "User.json");
        File.WriteAllText(path, json);
        UserManager saved = new GameObject().AddComponent<UserManager>();
        Assert.Equal(user.UserGuid, saved.User.UserGuid);
        Assert.Equal(5, saved.UserProgress);
        Assert.False(saved.UserSettingsMusic);

        // With no saved profile a new default one is taken and saved.
        File.Delete(path);
        UserManager fresh = new GameObject().AddComponent<UserManager>();
        Assert.Equal(0, fresh.UserProgress);
        Assert.Equal(fresh.User.UserGuid, JsonConvert.DeserializeObject<User>(File.ReadAllText(path)).UserGuid);
    }

    [Fact]
    public void RandomRaceIsPickedFromTheProgressWindow()
    {
        List<int> steps = UserManager.Instance.User.TournamentsCompletedSteps;
        steps.Clear();
        steps.Add(5);
        HashSet<string> picked = new HashSet<string>();
        for (int i = 0; i < 100; i++)
        {
            TournamentRace race = TournamentRace.GetRandom(100, 1, null);
            picked.Add(race.Race.RaceId);
            Assert.Same(race.Race, TournamentRace.GetRandom(race.RandomIndex, 100, 1, null).Race);
        }
        // race_01 ends at 5, left out; race_03 begins at 5, taken.
        Assert.Equal(new[] { "race_02", "race_03" }, picked.OrderBy(id => id));

        steps[0] = 30;
        Assert.Throws<ArgumentOutOfRangeException>(() => TournamentRace.GetRandom(100, 1, null));
        steps.Clear();
    }

    /// <summary>
    /// Limits: hard 2, medium 5, easy 10; offsets: impossible 20, hard 10, medium 0, easy -10.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 20)]
    [InlineData(2, 2, 10)]
    [InlineData(9, 1, 0)]
    [InlineData(10, 0, -10)]
    public void TournamentOpponentTakesTheUserValuesWithTheDifficultyOffset(int totalUpgrades, int difficulty, int offset)
    {
        CarUpgrade engine = new CarUpgrade { ClassId = "engine", Levels = new List<CarUpgradeLevel>() };
        for (int level = 0; level <= 10; level++)
        {
            engine.Levels.Add(new CarUpgradeLevel { GameValues = new CarGameValues { MaxSpeed = 100 + 10 * level, Acceleration = 5 + level } });
        }
        CarUpgrade tires = new CarUpgrade { ClassId = "tires", Levels = new List<CarUpgradeLevel> { new CarUpgradeLevel { GameValues = new CarGameValues { MaxSpeed = 1, Handling = 2 } } } };
        CarInstance userCar = new CarInstance { CarClass = new CarClass { Upgrades = new Dictionary<string, CarUpgrade> { { "engine", engine }, { "tires", tires } } } };
        userCar.UpgradesLevel["engine"] = totalUpgrades;
        CarClass opponentClass = new CarClass { ClassId = "car_02", Upgrades = new Dictionary<string, CarUpgrade> { { "engine", engine } } };
        TournamentRace race = new TournamentRace(new Race(), 100, 1, opponentClass)
        {
            UpgradesLimitHard = 2, UpgradesLimitMedium = 5, UpgradesLimitEasy = 10,
            EnemyOffsetImpossible = 20, EnemyOffsetHard = 10, EnemyOffsetMedium = 0, EnemyOffsetEasy = -10
        };

        race.GenerateTournamentOpponent(userCar);

        Assert.Equal(difficulty, race.Race.Difficulty);
        Assert.Equal(difficulty, race.GetDifficulty(userCar));
        Assert.Equal(new[] { "base" }, opponentClass.Upgrades.Keys);
        CarGameValues user = userCar.GetCarGameValuesWithCurrentUpgrades();
        CarGameValues opponent = new CarInstance { CarClass = opponentClass }.GetCarGameValuesWithCurrentUpgrades();
        float factor = 1f + offset / 100f;
        Assert.Equal(101 + 10 * totalUpgrades, user.MaxSpeed);
        Assert.Equal(user.MaxSpeed * factor, opponent.MaxSpeed, 3);
        Assert.Equal(user.Acceleration * factor, opponent.Acceleration, 3);
        Assert.Equal(2f * factor, opponent.Handling, 3);
    }

    [Fact]
    public void TournamentListsItsRacesTakenFromTheDocuments()
    {
        CarClass opponent = new CarClass { ClassId = "car_02" };
        TournamentRace first = new TournamentRace("race_03", 150, 2, opponent);
        Assert.Same(DocumentManager.Instance.GetRace("race_03"), first.Race);
        Assert.Equal(5, first.Race.MinProgress);

        Tournament tournament = new Tournament { Name = "Cup", RacesList = new List<TournamentRace> { first, new TournamentRace("race_04", 300, 3, opponent) } };
        Assert.Same(first, tournament.GetTournamentRace(0));
        Assert.Null(tournament.GetTournamentRace(2));
        string text = tournament.ToString();
        Assert.StartsWith("TournamentName: Cup\nRace: [race_03,\tRace,\tCircuit_03,\tPattern_03,", text);
        Assert.Contains("Race: [race_04,", text);
        Assert.Contains("Reward: 300\nFuelCost: 3\n", text);
    }
}
