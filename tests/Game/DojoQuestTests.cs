using System;
using System.Linq;
using QuestModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Utils;

namespace Tests.Game
{
    // A quest made in the editor, played in the quest scene: QuestSceneLoader builds it with QuestSceneBuilder
    // from the theme's prefabs, the *TestOrder components check each order against the quest map, and the
    // stars come from the quest's requirements.
    public class DojoQuestTests : SceneTest
    {
        // The theme asset with its environments (assigned in the inspector in the game).
        sealed class Themes : QuestEnvironmentRepository
        {
            /// <summary>
            /// Adds the environment and makes it the default, then returns the same repository so
            /// the call chains into an assignment or into Initialize; calling it twice would add
            /// two environments and keep the last as the default.
            /// </summary>
            public Themes With(QuestEnvironment environment)
            {
                environments.Add(environment);
                defaultEnvironment = environment;
                return this;
            }
        }

        /// <summary>
        /// Holder set by Theme, so Theme must run before any call to Prefab.
        /// </summary>
        Transform prefabs;
        GameObject Prefab(string name, string tag, params Type[] components)
        {
            // Each prefab gets a SpriteRenderer ahead of the requested components, and the holder
            // is passed to Go with them.
            return Go(name, tag, prefabs, components.Prepend(typeof(SpriteRenderer)).ToArray());
        }

        // Prefabs under an inactive holder, as assets that do not run.
        QuestEnvironment Theme()
        {
            prefabs = Go("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            EnvironmentDefiniton Of(GameObject prefab) => new EnvironmentDefiniton { prefab = prefab };
            var theme = ScriptableObject.CreateInstance<QuestEnvironment>();
            // The theme asset is built in memory, so the tests need no asset files.
            theme.id = 1;
            theme.terrainPlainPrimary = Of(Prefab("Plain", null));
            // The main character comes from Player with the test-order components the quest scene
            // uses to check orders. The prefab faces south, while the quests place Scottie facing
            // east, which the first test checks the built character takes.
            theme.characterMain = Of(Player(prefabs, Direction.South, typeof(QuestMapCharacterTile), typeof(MoveTestOrder), typeof(Turn),
                typeof(PickTestOrder), typeof(LeaveTestOrder), typeof(UseTestOrder)).gameObject);
            // Only the pickable gets a tag and a map tile component, besides the
            // RaycastInteraction it shares with the finish.
            theme.pickableA = Of(Prefab("Pickable", "ObjectScrew", typeof(RaycastInteraction), typeof(QuestMapPickableTile)));
            theme.dropZoneA = Of(Prefab("DropZone", null));
            theme.specialFinish = Of(Prefab("Finish", null, typeof(RaycastInteraction)));
            // The exit flag is set on the prefab itself, not on a built copy.
            theme.specialFinish.prefab.GetComponent<RaycastInteraction>().isExit = true;
            // Only the A slots of track, obstacle and collectible are filled. The builder test
            // leaves obstacle B without a prefab, and the scanner test's snail, collectible B, has
            // no prefab either.
            theme.trackA = Of(Prefab("Track", null));
            theme.obstacleA = Of(Prefab("Rock", null));
            theme.collectibleA = Of(Prefab("Feather", null));
            return theme;
        }

        /// <summary>
        /// Each container is a new object, because the tests count the children of the tile and
        /// object containers and a shared parent would skew those counts.
        /// </summary>
        static QuestSceneBuilder Containers(QuestSceneBuilder builder)
        {
            builder.tilesContainer = Go("Tiles").transform;
            builder.objectsContainer = Go("Objects").transform;
            builder.inventoryContainer = Go("Inventory").transform;
            return builder;
        }

        static Vector2Int P(int x, int y) { return new Vector2Int(x, y); }

        public override void Dispose()
        {
            // The first test sets this static quest, so it is cleared here so that a later test
            // does not load it.
            LoadingSceneManager.currentQuest = null;
            base.Dispose();
        }

        [Fact]
        public void QuestPlayedFromTheEditorIsRatedByItsRequirements()
        {
            // Captured by the scene factory and the summary listener; they stay null or false
            // until OpenScene runs the factory.
            Quest played = null;
            bool summary = false;
            QuestSceneBuilder builder = null;
            // The factory runs only when the scene is opened, so everything it builds exists after
            // OpenScene, not after this call.
            EngineHost.RegisterScene("QuestScene", () =>
            {
                var theme = Theme();
                var services = Go("Services").AddComponent<ServiceContainer>();
                services.questEnvironmentRepository = ScriptableObject.CreateInstance<Themes>().With(theme);
                Core(GameConfig.GameVersions.DOJO);
                var levelUI = Go("LevelUI").transform;
                // The level UI starts inactive and is handed to the loader, and the win-conditions
                // HUD under it goes to the builder.
                levelUI.gameObject.SetActive(false);
                var win = Hud<WinConditions2>(levelUI);
                Commander.onShowSummaryRequest.AddListener(() => summary = true);
                builder = Containers(Go("Builder").AddComponent<QuestSceneBuilder>());
                builder.winConditionsComponent = win;
                var images = Go("Images").AddComponent<ImageChoosen>();
                images.mainCamera = Go("Camera").AddComponent<Camera>();
                images.GuiBgColor = Go("Background").AddComponent<Image>();
                images.GuiFrame = Go("Frame").AddComponent<Image>();
                images.GuiCharacterIcon = Go("Icon").AddComponent<Image>();
                var loader = Go("Loader").AddComponent<QuestSceneLoader>();
                loader.questSceneBuilder = builder;
                loader.levelUI = levelUI.gameObject;
                // The event is created before a listener is added; the listener keeps whatever
                // quest the loader reports as loaded.
                loader.onQuestLoaded = new QuestSceneLoader.QuestRelatedEvent();
                loader.onQuestLoaded.AddListener(q => played = q);
            });

            // 5 x 1: Scottie, a pickable, an empty cell, its drop zone and the finish
            var quest = new Quest(1, 5);
            var map = quest.GetQuestMap();
            // The cells are, in order along x: character at 0, pickable at 1, an empty cell at 2,
            // drop zone at 3 and finish at 4.
            map.AddObject(P(0, 0), new QuestMapCharacter(QuestMapCharacter.Slot.Main, Direction.East));
            map.AddObject(P(1, 0), new QuestMapPickable(QuestMapPickable.Slot.A));
            map.AddObject(P(3, 0), new QuestMapDropZone(QuestMapPickable.Slot.A));
            map.AddObject(P(4, 0), new QuestMapSpecial(QuestMapSpecial.Slot.Finish));
            var stars = quest.GetRequirements();
            // One star: reach the finish and complete one slot-A pickable.
            stars.AddRequirement(QuestRequirements.Rate.OneStar, new QuestRequirementDestination(quest));
            stars.AddRequirement(QuestRequirements.Rate.OneStar, new QuestRequirementObjectCompletion(quest, new QuestMapObjectType(typeof(QuestMapPickable), QuestMapPickable.Slot.A), 1));
            // an empty two-star rule: the loader moves the one-star rules up to two stars
            stars.AddRequirement(QuestRequirements.Rate.TwoStars, new QuestRequirementSolutionLength(quest, 0));
            // Three stars: a solution of at most this length, here 7, and a RepeatLoop block used
            // once.
            stars.AddRequirement(QuestRequirements.Rate.ThreeStars, new QuestRequirementSolutionLength(quest, 7));
            stars.AddRequirement(QuestRequirements.Rate.ThreeStars, new QuestRequirementSolutionUsedBlocks(quest, SolutionBlockType.RepeatLoop, 1));
            // The loader reads this quest when the scene opens, so it must be set before
            // OpenScene.
            LoadingSceneManager.currentQuest = quest;
            EngineHost.OpenScene("QuestScene");
            EngineHost.Step();

            Assert.NotNull(played);
            // The scene plays a copy of the quest, which is why the stored map is checked
            // unchanged further down.
            Assert.NotSame(quest, played);
            var scottie = builder.objectsContainer.GetComponentInChildren<Scottie>();
            // Cell (0, 0) becomes local position (0, 0, 0), so cells are one unit apart.
            Assert.Equal(new Vector3(0, 0, 0), scottie.transform.localPosition);
            Assert.Equal(Direction.East, scottie.direction);
            // One tile per cell of the 5 x 1 map.
            Assert.Equal(5, builder.tilesContainer.childCount);

            // Trace: STEP D1 puts Scottie on the pickable at x=1, PICK_UP takes it, STEP D1
            // reaches x=2, PLACE IN_FRONT drops it on the drop zone at x=3, STEP D2 ends on the
            // finish at x=4. That is seven lines from BEGIN to END.
            Execute(R(BEGIN), R(STEP, D1), R(PICK_UP), R(STEP, D1), R(PLACE, IN_FRONT), R(STEP, D2), R(END));
            // Steps until the summary request fires or StepUntil gives up, which fails the test.
            Assert.True(EngineHost.StepUntil(() => summary, 3000, 0.05f));

            var playedMap = played.GetQuestMap();
            Assert.Equal(P(4, 0), playedMap.FindObjectsOfClass(typeof(QuestMapCharacter))[0].GetPosition());
            var left = (QuestMapPickable)playedMap.FindOneAtPosition(P(3, 0), typeof(QuestMapPickable));
            Assert.True(left.IsCompleted());
            // The drop zone is gone from the cell once the pickable is completed on it.
            Assert.Null(playedMap.FindOneAtPosition(P(3, 0), typeof(QuestMapDropZone)));
            // Both the model inventory and Scottie's are empty, because the pickable was placed.
            Assert.Empty(played.GetInventory().GetAllItems());
            Assert.Empty(scottie.inventory);
            // the stored quest is not played
            Assert.NotNull(map.FindOneAtPosition(P(1, 0), typeof(QuestMapPickable)));

            // what QuestSummaryWindow rates: the moved rules pass, three stars want a repeat block
            Assert.Empty(played.GetRequirements().GetRequirements(QuestRequirements.Rate.OneStar));
            // Two two-star rules remain, the destination and the completion rule moved up from one
            // star. The length-0 rule is not counted among them, since keeping it would make
            // three.
            Assert.Equal(2, played.GetRequirements().GetRequirements(QuestRequirements.Rate.TwoStars).Count);
            // The solution is built from the command list that was executed.
            var solution = new StandardQuestSolution(CommandList, Translator.instance);
            // Seven lines meet the three-star limit of 7, but no RepeatLoop block was used, so the
            // rate stops at two stars.
            Assert.Equal(7, solution.GetNumberOfCodeLines());
            Assert.Equal(QuestRequirements.Rate.TwoStars, played.GetRequirements().CalculateRate(solution));
            Assert.False(Popup.losePanel.activeSelf);
            // No errors were logged by the engine at any point of the load and run.
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void BuilderFollowsTheEditedQuest()
        {
            var theme = Theme();
            // The builder is added directly, with no scene or loader around it.
            var builder = Containers(Add<QuestSceneBuilder>());
            // The repository holding the theme is initialized before the quest and builder use it.
            ScriptableObject.CreateInstance<Themes>().With(theme).Initialize();
            // Three rows of five cells: the positions used below reach y=2 and x=4.
            var quest = new Quest(3, 5, theme);
            var map = quest.GetQuestMap();
            map.AddObject(P(0, 0), new QuestMapCharacter(QuestMapCharacter.Slot.Main, Direction.East));
            // Built as 2 objects at first, as asserted after BuildAll. The resize below to length
            // 4 and 2 tracks gives 4 * 2 = 8.
            var track = new QuestMapTrack(QuestMapTrack.Slot.A, Direction.East, 1, 2);
            map.AddObject(P(1, 2), track);
            // an element whose theme entry has no prefab is left out, the rest is built
            theme.obstacleB = new EnvironmentDefiniton();
            map.AddObject(P(4, 0), new QuestMapObstacle(QuestMapObstacle.Slot.B));
            builder.SetQuest(quest, true);
            // set again, as the editor does on each load: changes are still built once
            builder.SetQuest(quest, true);
            // The builder builds once here, even though SetQuest was called twice.
            builder.BuildAll();
            Assert.Equal(2, builder.FindQuestMapObjectGOs(track).Count);

            // a resized track is built again, one object a cell
            track.SetLength(4);
            track.SetTrackCount(2);
            var cells = builder.FindQuestMapObjectGOs(track);
            Assert.Equal(8, cells.Count);
            // A track at x=1 running east over 4 cells covers x = 1, 2, 3, 4, with two objects on
            // each x.
            Assert.Equal(new[] { 1, 2, 3, 4 }, cells.Select(c => (int)c.transform.localPosition.x).Distinct().OrderBy(x => x));
            EngineHost.Step();
            // After a step, the container holds the 8 track cells and the character. The obstacle
            // B was never built, and the replaced cells are gone.
            Assert.Equal(8 + 1, builder.objectsContainer.childCount);

            var finish = new QuestMapSpecial(QuestMapSpecial.Slot.Finish);
            map.AddObject(P(0, 2), finish);
            // An object added after the build is built at once, at its cell (0, 2).
            Assert.Equal(new Vector3(0, 2, 0), builder.FindQuestMapObjectGOs(finish)[0].transform.localPosition);
            map.RemoveObject(track);
            // A removed object yields null, not an empty list.
            Assert.Null(builder.FindQuestMapObjectGOs(track));
            EngineHost.Step();
            // Two objects remain: the character and the finish.
            Assert.Equal(2, builder.objectsContainer.childCount);
        }

        [Fact]
        public void ScannedTokensAddAndRemoveTheirOwnObjects()
        {
            var holder = new GameObject("Scanner");
            // The holder is kept inactive so MarkersTest's OnEnable does not run while the test
            // wires its fields.
            holder.SetActive(false);
            var scanner = holder.AddComponent<MarkersTest>();
            // what its OnEnable sets up besides the camera
            var theme = Theme();
            ScriptableObject.CreateInstance<Themes>().With(theme).Initialize();
            // The builder is taken from the scanner's own object.
            scanner.QuestSceneBuilder = Containers(scanner.GetComponent<QuestSceneBuilder>());
            scanner.Quest = new Quest(8, 12, theme);
            // SetQuest ties the builder to this quest, so map changes from the scanner get built.
            scanner.QuestSceneBuilder.SetQuest(scanner.Quest);
            scanner.PlayButton = Go("Play").AddComponent<Button>();
            scanner.EditButton = Go("Edit").AddComponent<Button>();
            // With 8 map rows, scanner row r becomes map row 7 - r. Row 3 maps to 4, and row 0
            // maps to 7.
            scanner.ChangeObjects(Dordeno.Markers.BasicTokenType.Obstacle, P(3, 3), 0, MarkersTest.ActionType.Add);
            scanner.ChangeObjects(Dordeno.Markers.BasicTokenType.Feather, P(5, 0), 0, MarkersTest.ActionType.Add);
            var map = scanner.Quest.GetQuestMap();
            // scanner rows run downwards, map rows upwards
            Assert.IsType<QuestMapObstacle>(map.FindOneAtPosition(P(3, 4)));
            Assert.IsType<QuestMapCollectible>(map.FindOneAtPosition(P(5, 7)));
            // The built obstacle sits at its map cell, not its scanner cell.
            Assert.Equal(new Vector3(3, 4, 0), scanner.QuestSceneBuilder.FindQuestMapObjectGOs(map.FindOneAtPosition(P(3, 4)))[0].transform.localPosition);

            // a snail (collectible B) is not the feather (collectible A)
            scanner.ChangeObjects(Dordeno.Markers.BasicTokenType.Snail, P(5, 0), 0, MarkersTest.ActionType.Remove);
            Assert.NotNull(map.FindOneAtPosition(P(5, 7)));
            scanner.ChangeObjects(Dordeno.Markers.BasicTokenType.Feather, P(5, 0), 0, MarkersTest.ActionType.Remove);
            scanner.ChangeObjects(Dordeno.Markers.BasicTokenType.Obstacle, P(3, 3), 0, MarkersTest.ActionType.Remove);
            Assert.Empty(map.GetAllObjects());
            // Four changes: two adds and two removes that found their object. The snail remove
            // matched nothing and is not counted.
            Assert.Equal(4, scanner.ObjectChanges);

            // a scan pass that fails (here on a missing Play button) is logged, not passed over in silence
            scanner.PlayButton = null;
            // One obstacle token is queued, so that the next scan pass has work to do.
            scanner.BASICTokens.Add(new Dordeno.Markers.BasicToken(Dordeno.Markers.BasicTokenType.Obstacle, P(3, 3), 0, null));
            holder.SetActive(true); // its OnEnable fails without the DOJO manager and camera
            // Errors are counted here, so the OnEnable failure above is left out of the
            // difference.
            int errors = EngineHost.Errors.Count;
            scanner.BuildQuest();
            // the failed pass, then the preview, which has no cameras here
            Assert.Equal(2, EngineHost.Errors.Count - errors);
        }
    }
}
