using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.Start
{
    // The start as the Player program does it: StartingScene with the shipped settings, then the game's own flow.
    public class StartTests : GameTest
    {
        public StartTests()
        {
            // No licence server listens here unless a test starts one: the check then fails as offline.
            EngineHost.Hosts[Player.LicenceHost] = "http://127.0.0.1:9";
        }

        [Fact]
        public void StartReachesTheMainMenuWithEverySingletonAwakeAndTheLicenceRefused()
        {
            var start = new ProcessStartInfo("dotnet", "\"" + ServersDll() + "\" --licence 0")
                { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            using (var server = Process.Start(start))
            {
                string line = server.StandardOutput.ReadLine() ?? "";
                Assert.StartsWith("licence listening on ", line);
                EngineHost.Hosts[Player.LicenceHost] = line.Substring("licence listening on ".Length);
                Player.OpenStartingScene();
                EngineHost.Run(6f, 0.1f, true);
                server.StandardInput.Close();
                if (!server.WaitForExit(5000)) server.Kill();
            }

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("LoadingScreen").IsValid());
            Assert.All(new object[] { GameConfigManager.instance, LoadingSceneManager.instance, Translator.instance,
                PreferenceManager.instance, ResultsManager.instance, AccountsManager.instance, LicenceManager.instance,
                BackgroundAudio.instance, GeneralAudio.instance, ServiceContainer.instance }, Assert.NotNull);
            Assert.Equal(1, QuestModel.QuestEnvironmentRepository.GetInstance().GetById(1).GetId());

            // The refusal is stored (an offline check would store nothing); the game then asks for the
            // activation popup, which the empty scenes lack: the only error of the start.
            Assert.Equal(LicenceManager.LicenceVersions.SAMPLE, LicenceManager.instance.LicenceVersion);
            Assert.Equal("SAMPLE", EncryptedPlayerPrefs.GetString("LicenceVersion", "none"));
            Assert.NotEmpty(EngineHost.Errors);
            Assert.All(EngineHost.Errors, e => Assert.Contains("LicenceManager.ShowActivationPopup", e));

            // BEGIN, TURN_LEFT, END in the shipped block IDs.
            Translator.instance.Program = new[] { new[] { 1 }, new[] { 6 }, new[] { 2 } };
            Assert.True(Translator.instance.Parse(), Translator.instance.getMessageError());
        }

        [Fact]
        public void PolishFromTheLanguagePanelRelocalizesTheTranslatorAndOutlivesARestart()
        {
            string StartAndParseWithoutEnd()
            {
                Player.OpenStartingScene();
                EngineHost.Step();
                Translator.instance.Program = new[] { new[] { 1 }, new[] { 6 } };
                Assert.False(Translator.instance.Parse());
                return Translator.instance.getMessageError();
            }
            Assert.StartsWith("Error in line", StartAndParseWithoutEnd());

            var flag = new GameObject("Flag", typeof(SetLanguage), typeof(Button), typeof(Image));
            new GameObject("Label", typeof(Text), typeof(Localize)).transform.SetParent(flag.transform);
            var panel = new GameObject("LanguagePanel");
            panel.SetActive(false);
            var languages = panel.AddComponent<LanguagePanelController>();
            languages.container = new GameObject("Flags").transform;
            languages.prefab = flag;
            panel.SetActive(true);

            var offered = languages.container.Cast<Transform>().Select(t => t.GetComponent<SetLanguage>()).ToList();
            Assert.Equal(new[] { "English", "Polish" }, offered.Select(l => l._Language));
            int localized = 0;
            LocalizationManager.OnLocalizeCallback count = () => localized++;
            LocalizationManager.OnLocalizeEvent += count;
            offered[1].GetComponent<Button>().onClick.Invoke();
            LocalizationManager.OnLocalizeEvent -= count;

            Assert.Equal(1, localized);
            Assert.Equal("Polish", LocalizationManager.CurrentLanguage);
            Assert.False(panel.activeSelf);
            Assert.False(Translator.instance.Parse());
            Assert.StartsWith("Błąd w linii", Translator.instance.getMessageError());

            // kept with the game's data: a restart comes back in Polish, a start on fresh data in English
            EngineHost.Reset();
            Assert.StartsWith("Błąd w linii", StartAndParseWithoutEnd());
            EngineHost.Reset();
            EngineHost.DataFolder = Path.Combine(DataFolder, "fresh");
            Assert.StartsWith("Error in line", StartAndParseWithoutEnd());
        }

        [Fact]
        public void ShippedLevelsOpenOnceTheirPrerequisitesAreWon()
        {
            Player.OpenStartingScene();
            EngineHost.Step();
            AccountsManager.instance.accounts.accounts.Add(new Account("Ola", "Ola.xml"));
            var results = ResultsManager.instance;
            results.CreateAccountProgressFile("Ola", 0);
            results.LoadResultsForAccount("Ola");

            Assert.Equal(new[] { 8, 8, 8 }, results.LevelCountInModules);
            Assert.True(results.IsLevelActive("m01level01"));
            Assert.True(results.IsLevelActive("m02level01"));
            Assert.False(results.IsLevelActive("m01level02"));

            results.SaveNewLevelResult(new LevelResult(3, "m01level01", DateTime.Now.ToString(), "solution", 3, 3, 1));
            Assert.True(results.IsLevelActive("m01level02"));
            Assert.False(results.IsLevelActive("m01level03"));
            Assert.False(results.IsLevelActive("m02level02"));
        }

        // The licence server stand-in, built with the solution: beside this build's output (artifacts layout) or in its bin folder.
        static string ServersDll()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                var found = new[] { Path.Combine(d.FullName, "Servers"), Path.Combine(d.FullName, "stubs", "Servers", "bin") }
                    .Where(Directory.Exists).SelectMany(p => Directory.GetFiles(p, "Servers.dll", SearchOption.AllDirectories)).FirstOrDefault();
                if (found != null) return found;
            }
            throw new FileNotFoundException("Servers.dll not built (stubs/Servers)");
        }
    }
}
