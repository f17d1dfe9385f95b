/*
 * Drives screens and saving without a running game. Menu entries are chosen by calling
 * OnSelectEntry directly, and options reach a new game through the static Options and
 * Manager.Instance. GameSaver saves a manager, lists it and loads it back through the storage
 * classes, in a temporary folder. Each purchase has enough money, so the path that needs
 * ScreenManager is never taken.
 */
using System;
using System.IO;
using ManagerGame;
using ManagerGame.GameSavingLogic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace ManagerGameTests
{
    public class ScreenTests
    {
        [Fact]
        public void UserInputScreenBuysACompanyAndSetsItsLevelsAndSpecialTreatment()
        {
            Business pub = new Business { CompanyType = BusinessType.Pub };
            Manager manager = new Manager { Money = 50000 };
            UserInputScreen screen = new UserInputScreen(pub, manager);

            screen.MenuEntries[0].OnSelectEntry(PlayerIndex.One);

            Company company = Assert.Single(pub.Companies);
            Assert.Equal(50000 - Company.Price(BusinessType.Pub), manager.Money);
            // One buy entry plus the three entries added for the new company.
            Assert.Equal(4, screen.MenuEntries.Count);

            screen.MenuEntries[1].OnSelectEntry(PlayerIndex.One);
            screen.MenuEntries[2].OnSelectEntry(PlayerIndex.One);
            // Workers is chosen once and salary twice, so the checks below expect index 1 and
            // index 2.
            screen.MenuEntries[2].OnSelectEntry(PlayerIndex.One);
            screen.MenuEntries[3].OnSelectEntry(PlayerIndex.One);

            Assert.Equal(1, company.WorkerAmountIndex);
            Assert.Equal(Company.WorkerAmounts[1], company.Workers);
            Assert.Equal(2, company.SalaryAmountIndex);
            Assert.Equal(Company.SalaryAmounts[2], company.Salary);
            Assert.True(company.HaveSauna());
            // The asterisk after the id marks special treatment, which shows the texts were
            // rebuilt after the toggle.
            Assert.StartsWith("Company " + company.Id + "*", screen.MenuEntries[1].Text);

            screen.MenuEntries[3].OnSelectEntry(PlayerIndex.One);
            Assert.False(company.HaveSauna());
        }

        [Fact]
        public void OptionsChosenOnTheOptionsScreenReachANewGame()
        {
            new MainMenuScreen();
            OptionsMenuScreen screen = new OptionsMenuScreen();

            screen.MenuEntries[0].OnSelectEntry(PlayerIndex.One);
            screen.MenuEntries[1].OnSelectEntry(PlayerIndex.One);
            // Built after the two choices, so the new manager gets the money and turn count they
            // set.
            Manager.InitializeManager();

            Assert.Equal(100000, Manager.Instance.Money);
            Assert.Equal(75, Options.TurnsAtStart);
            Assert.Equal("Money at start: 100000", screen.MenuEntries[0].Text);
        }

        [Fact]
        public void AGameplayScreenBuiltWithoutALoadPlaysOnWithTheSharedManager()
        {
            Manager.InitializeManager();

            new GameplayScreen(false, null).Update(new GameTime(), true, false);

            // The screen, made without loading a save, keeps the three businesses that
            // InitializeManager set up.
            Assert.Equal(3, Manager.Instance.BusinessList.Count);
        }

        [Fact]
        public void GameSaverSavesListsAndLoadsAGameAndGivesNullForAGameItCannotRead()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // On Linux, .NET finds the local application data folder from XDG_DATA_HOME, so the
            // storage container is made inside this temporary folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            // The selector's result is already complete, so EndShowSelector can follow
            // BeginShowSelector at once.
            StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(PlayerIndex.One, null, null));
            Business pub = new Business { CompanyType = BusinessType.Pub };
            Manager manager = new Manager { Money = 12345.5, TurnCounter = 2, BusinessList = new() { pub } };
            new UserInputScreen(pub, manager).MenuEntries[0].OnSelectEntry(PlayerIndex.One);
            pub.Companies[0].WorkerAmountIndex = 3;
            pub.Companies[0].Operations.Add(new Operation { OperationType = OperationType.Sauna });

            try
            {
                GameSaver.SaveManagerData(device, manager, "first game");

                // The game is listed under the same name it was saved with.
                Assert.Equal(new[] { "first game" }, GameSaver.GetAListOfSavedGameFiles(device));
                Manager loaded = GameSaver.LoadManagerData(device, "first game");
                Assert.Equal(manager.Money, loaded.Money);
                Assert.Equal(2, loaded.TurnCounter);
                Company company = Assert.Single(Assert.Single(loaded.BusinessList).Companies);
                Assert.Equal(3, company.WorkerAmountIndex);
                Assert.Equal(pub.Companies[0].Workers, company.Workers);
                Assert.True(company.HaveSauna());

                Assert.Null(GameSaver.LoadManagerData(device, "no such game"));
                File.WriteAllText(Path.Combine(folder, "ManagerGame", "broken.sav"), "not a saved game");
                // A file that exists but holds no saved game also loads as null, rather than
                // throwing.
                Assert.Null(GameSaver.LoadManagerData(device, "broken"));
            }
            finally
            {
                // Deletes the temporary folder and its saves even when a check above fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
