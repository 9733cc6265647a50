using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dordeno.CamCap.MediaFoundation;
using Dordeno.Markers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Markers
{
    using Translator = global::Translator; // not the Tests.Translator folder

    // Scanning blocks with the camera, through the game's scan screen (CameraPreview), its calibration
    // panel, the token-board view and the capture wrappers, on pictures drawn from the marker definition.
    public class MarkerTests : GameTest
    {
        // Ids from the game's block configuration (Resources/BlocksDictionary.json: 1..58 allowed).
        const int BEGIN = 1, END = 2, STEP = 3, TURN_LEFT = 6, TURN_RIGHT = 7, DEFINE_FUNCTION = 22, FUNCTION_A = 45, D2 = 50, D3 = 51;

        /// <summary>
        /// Set only by StartPreview. It is null in tests that never open the scan screen, which
        /// Dispose checks.
        /// </summary>
        CameraPreview preview;

        /// <summary>
        /// Runs after GameTest's constructor has reset the engine, so each test gets fresh
        /// singletons.
        /// </summary>
        public MarkerTests()
        {
            // The configuration singletons the game's first scene holds.
            EngineHost.Build(() =>
            {
                var config = Add<GameConfigManager>();
                config.GameConfig = ScriptableObject.CreateInstance<GameConfig>();
                config.GameConfig.BlocksManager = Resources.Load<BlocksManager>("BlocksManager");
                config.BlockConfig = Resources.Load<BlockLocalizeConfig>("BlockLocalizeConfig");
                // Translator.instance is what the tests read the scanned Program and the blocks
                // manager from.
                Add<Translator>();
            });
        }

        public override void Dispose()
        {
            if (preview) preview.gameObject.SetActive(false); // stops the camera's reader thread
            base.Dispose();
        }

        /// <summary>
        /// Writes a field by name, public or not, for scene fields with no accessible setter. A
        /// misspelled name makes GetField return null, and the SetValue call then throws a
        /// NullReferenceException.
        /// </summary>
        static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
        }

        /// <summary>
        /// Builds an expected program: one inner array per line, in reading order.
        /// </summary>
        static int[][] Rows(params int[][] rows) { return rows; }
        static int[] R(params int[] ids) { return ids; }

        // The scan screen as its scene holds it, started as its open button starts it (video mode).
        CameraPreview StartPreview(Picture picture)
        {
            // The picture is saved before the preview starts, so its first frames show it.
            picture.Save();
            var canvas = new GameObject("Canvas", typeof(RectTransform)) { tag = "Canvas" };
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 800);
            var visualizer = Add<Image>("Visualizer").gameObject.AddComponent<BlocksVisualizer>();
            visualizer.BlocksContainer = new GameObject("Blocks", typeof(RectTransform));
            visualizer.blockPrefab = new GameObject("Block", typeof(RectTransform), typeof(BlockLocalize));
            // The block prefab is kept inactive as a template; it is not under BlocksContainer, so
            // Shown does not count it.
            visualizer.blockPrefab.SetActive(false);
            preview = Add<CameraPreview>();
            preview.image = Add<RawImage>();
            preview.visualizer = visualizer;
            preview.takePhotoButton = Add<Button>(); preview.executeButton = Add<Button>(); preview.retakeButton = Add<Button>();
            preview.cancelButton = Add<Button>(); preview.acceptFunctionButton = Add<Button>(); preview.stopVideoButton = Add<Button>();
            // These fields are set by name through Set, each to a new empty object.
            foreach (string f in new[] { "ScanModePanel", "WindowFrame", "WindowFrameBackgroundColor", "wrongBlocksPopup", "cameraArrow", "photoArrow", "markerContainer", "markerPrefab" })
                Set(preview, f, new GameObject(f));
            // The popup starts hidden, so a test can see when the preview opens it.
            preview.wrongBlocksPopup.SetActive(false);
            preview.StartPreview();
            Assert.True(preview.display);
            return preview;
        }

        // Ids of the blocks the live visualizer shows, line after line.
        int[] Shown()
        {
            var blocks = Translator.instance.blocksManager;
            // Maps each shown block back to the first id its name has in the blocks manager, in
            // hierarchy order, inactive blocks included. Rows (BEGIN)(STEP, D2)(TURN_LEFT) give
            // BEGIN, STEP, D2, TURN_LEFT.
            return preview.visualizer.BlocksContainer.GetComponentsInChildren<BlockLocalize>(true)
                .Select(b => blocks.getIDListByName(b.block.ToString())[0]).ToArray();
        }

        int ActiveIcons()
        {
            // Counts only the direct children of the container; the container's own Transform has
            // another parent. Without includeInactive, hidden icons are skipped.
            return preview.markerContainer.GetComponentsInChildren<Transform>().Count(t => t.parent == preview.markerContainer.transform);
        }

        [Fact]
        public void PhotoOfTurnedProgramGivesTheRowsInReadingOrderAndAFunctionPhotoAsksToAcceptIt()
        {
            // Seven markers in all: 1 + 2 + 1 + 2 + 1, which is why the test waits for 7 icons.
            int[][] program = Rows(R(BEGIN), R(STEP, D2), R(TURN_LEFT), R(STEP, D3), R(END));
            StartPreview(Picture.Program(program, 7));
            preview.SwitchMode(0);
            Assert.True(EngineHost.StepUntil(() => ActiveIcons() == 7, 500));
            preview.TakePhotoButton();
            Assert.Equal(program, Translator.instance.Program);
            Assert.True(preview.executeButton.gameObject.activeSelf && preview.executeButton.interactable);
            Assert.False(preview.wrongBlocksPopup.activeSelf);

            // Retake: a photo of a function definition offers to accept the function, not to execute.
            int[][] function = Rows(R(DEFINE_FUNCTION, FUNCTION_A), R(TURN_RIGHT));
            // The new picture is saved before the retake, so the retaken view shows it.
            Picture.Program(function, -5).Save();
            preview.RetakeButton();
            Assert.True(EngineHost.StepUntil(() => ActiveIcons() == 3, 500));
            preview.TakePhotoButton();
            Assert.Equal(function, Translator.instance.Program);
            Assert.True(preview.acceptFunctionButton.gameObject.activeSelf);
            Assert.False(preview.executeButton.gameObject.activeSelf);
        }

        [Fact]
        public void VideoFramesShowingPartsOfAProgramMergeIntoTheWholeProgram()
        {
            StartPreview(Picture.Program(Rows(R(BEGIN), R(STEP, D2), R(TURN_LEFT))));
            // The first frame holds three lines, flattened to four ids.
            Assert.True(EngineHost.StepUntil(() => Shown().SequenceEqual(new[] { BEGIN, STEP, D2, TURN_LEFT }), 500));

            // The camera moves on: the next frame shows the program's end, overlapping two lines.
            Picture.Program(Rows(R(STEP, D2), R(TURN_LEFT), R(STEP, D3), R(END)), 4).Save();
            // The merged program has 7 ids: the 4 already shown plus STEP, D3 and END. The
            // overlapping lines STEP D2 and TURN_LEFT are not added twice.
            Assert.True(EngineHost.StepUntil(() => Shown().Length == 7, 500));
            preview.TakePhotoButton();
            Assert.Equal(Rows(R(BEGIN), R(STEP, D2), R(TURN_LEFT), R(STEP, D3), R(END)), Translator.instance.Program);
        }

        [Fact]
        public void ForbiddenBlocksAreCountedAndOpenTheWrongBlocksWarning()
        {
            // Ids 0 and 100 lie in the gaps of the configured ids (1..58).
            Picture picture = Picture.Program(Rows(R(BEGIN), R(STEP, 100), R(0, END)));
            var blocks = Translator.instance.blocksManager;
            var markers = new MarkersList();
            var detector = new Detector(MarkerType.Aruco, DetectionMode.Negative) { AllowedIds = blocks.AllowedIDs, ForbiddenIds = blocks.ForbiddenList };
            // The expected 2 matches the two forbidden markers (0 and 100). The list keeps only
            // the three allowed ids.
            Assert.Equal(2, detector.Detect(picture.Texture(), LineOrder.BottomTop, markers));
            Assert.Equal(new[] { BEGIN, END, STEP }, markers.Ids.OrderBy(i => i));

            StartPreview(picture);
            // Opening the warning also stops the display and leaves execute disabled.
            Assert.True(EngineHost.StepUntil(() => preview.wrongBlocksPopup.activeSelf, 100));
            Assert.False(preview.display);
            Assert.False(preview.executeButton.interactable);
        }

        [Fact]
        public void CalibrationFindsTheLineOrderThatReadsBeginBeforeEndAndTheScanUsesIt()
        {
            // A plain picture with no markers is saved before the panel is built.
            new Picture(640, 480, 25).Save();
            CalibrateCameraPanel panel = null;
            // The panel shows and hides these info objects by turns, and the test reads their
            // activeSelf.
            GameObject running = new GameObject("runningInfo"), done = new GameObject("doneInfo"), failure = new GameObject("failureInfo");
            GameObject begin = new GameObject("programBeginIcon"), end = new GameObject("programEndIcon");
            new GameObject("Icon").transform.SetParent(running.transform);
            Add<ImageRotation>();
            EngineHost.Build(() =>
            {
                panel = Add<CalibrateCameraPanel>();
                var image = Add<RawImage>();
                ((RectTransform)image.transform).sizeDelta = new Vector2(400, 300);
                Set(panel, "preview", image);
                Set(panel, "noDevicesInfo", new GameObject());
                Set(panel, "runningInfo", running); Set(panel, "doneInfo", done); Set(panel, "failureInfo", failure);
                Set(panel, "programBeginIcon", begin); Set(panel, "programEndIcon", end);
                panel.autoTab = Add<Button>(); panel.autoTab.transform.SetParent(new GameObject("Tabs").transform);
                panel.manualTab = Add<Button>(); panel.topBottomButton = Add<Button>(); panel.bottomTopButton = Add<Button>();
                panel.autoModeGUI = new GameObject(); panel.manualModeGUI = new GameObject();
            });

            // The blocks are in front of the camera before Calibrate is pressed.
            // BEGIN and END on one line never read as the two-line program: the time limit fails it.
            Picture.Program(Rows(R(BEGIN, END))).Save();
            // Calibration starts only once the panel shows both the begin and end icons for the
            // blocks in view.
            Assert.True(EngineHost.StepUntil(() => begin.activeSelf && end.activeSelf, 100));
            panel.CalibrateButtonAction();
            Assert.True(EngineHost.StepUntil(() => failure.activeSelf, 1000));
            // A failed calibration stores no result.
            Assert.False(PlayerPrefs.HasKey(CalibrateCameraPanel.CalibrationResultKey));

            // BEGIN above END (a camera that sees the blocks upside down): only reading from the top
            // gives BEGIN first, and the scan screen then reads the same picture in that order.
            Picture upsideDown = Picture.Program(Rows(R(END), R(BEGIN)), 5).Save();
            EngineHost.Step();
            panel.CalibrateButtonAction();
            Assert.True(EngineHost.StepUntil(() => done.activeSelf, 100));
            // The stored result is the line order as an int; TopBottom is the only order that
            // reads END above BEGIN as BEGIN first.
            Assert.Equal((int)LineOrder.TopBottom, PlayerPrefs.GetInt(CalibrateCameraPanel.CalibrationResultKey));
            Assert.False(running.activeSelf || failure.activeSelf);
            StartPreview(upsideDown);
            preview.SwitchMode(0);
            // Two icons, one each for END and BEGIN.
            Assert.True(EngineHost.StepUntil(() => ActiveIcons() == 2, 500));
            preview.TakePhotoButton();
            // BEGIN comes first because the preview reads from the top, as calibrated.
            Assert.Equal(Rows(R(BEGIN), R(END)), Translator.instance.Program);
        }

        [Fact]
        public void TokenBoardIsScannedIntoTokensAtTheirCells()
        {
            // Token faces (u right, v down): Scottie darkens its top-left quarter, Hill a bar along its top.
            Func<double, double, byte?> scottie = (u, v) => (byte)(u < 0.5 && v < 0.5 ? 30 : 220);
            Func<double, double, byte?> hill = (u, v) => (byte)(v < 0.3 ? 30 : 220);
            // Alternating dark and light squares on a 4 x 4 grid, matching neither sample face.
            Func<double, double, byte?> unknown = (u, v) => (byte)(((int)(u * 4) + (int)(v * 4)) % 2 == 0 ? 30 : 220);
            // Each sample is a single face filling a 32 px image, centred at 16, 16 and not
            // turned.
            Texture2D scottieImage = new Picture(32, 32, 0).Paint(16, 16, 32, 0, scottie).Texture();
            Texture2D hillImage = new Picture(32, 32, 0).Paint(16, 16, 32, 0, hill).Texture();
            // The names come back as the texture names of the placed grid fields in the assertion.
            scottieImage.name = "Scottie";
            hillImage.name = "Hill";
            // A 12 x 8 board of 40 px cells: Scottie turned a quarter at column 2, row 1 (from the
            // bottom), Hill at column 7, row 5, and a token of a type with no sample image.
            new Picture(480, 320, 200).Paint(100, 60, 40, 90, scottie).Paint(300, 220, 40, 0, hill).Paint(420, 140, 40, 0, unknown).Save();

            EngineHost.Build(() =>
            {
                var configurator = Add<BasicMapScannerConfigurator>();
                foreach (string f in new[] { "scottie", "hill", "obstacle", "bridge", "checkpoint", "snail", "feather", "water", "ice" })
                    Set(configurator, f, f == "scottie" ? new[] { scottieImage } : f == "hill" ? new[] { hillImage } : new Texture2D[0]);
                var view = new GameObject("View", typeof(Renderer)).AddComponent<DordenoMarkersTest>();
                Set(view, "gridFieldPrefab", new GameObject("GridField", typeof(Renderer)));
                Set(view, "scottie", scottieImage);
                Set(view, "hill", hillImage);
            });
            // One step is enough for the view to scan the board and place its grid fields.
            EngineHost.Step();

            // The debug view places each map cell at (column + 20, 7 - row), turned its quarter turns.
            var fields = UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.gameObject.name == "GridField(Clone)")
                .Select(r => (r.material.mainTexture.name, r.transform.position.x, r.transform.position.y, Mathf.RoundToInt(r.transform.eulerAngles.z)))
                .OrderBy(t => t.x).ToArray();
            // Scottie: column 2 + 20 = 22, 7 - row 1 = 6, turned 90. Hill: 7 + 20 = 27, 7 - 5 = 2.
            // No field for the unknown token.
            Assert.Equal(new[] { ("Scottie", 22f, 6f, 90), ("Hill", 27f, 2f, 0) }, fields);
        }

        [Fact]
        public void DeviceListReadsTheCameraImagesAsFrames()
        {
            var picture = new Picture(8, 4, 90);
            picture.Px[0] = new Color32(255, 0, 0, 255);   // bottom-left
            // Pixels go row by row from the bottom, so 3 * 8 + 7 = 31 is the last of the 32.
            picture.Px[3 * 8 + 7] = new Color32(0, 0, 255, 255);   // top-right
            // The saved name becomes the device name, and a second image adds a second device.
            picture.Save("a-camera");
            new Picture(6, 2, 0).Save("b-camera");
            CamCap.Initialize();
            using (var devices = new DeviceList())
            {
                Assert.True(devices.Update());
                Assert.Equal(2, devices.Length);
                // Valid indexes are 0 and 1 only.
                Assert.Throws<IndexOutOfRangeException>(() => devices[2]);
                Device device = devices[0];
                Assert.Equal("a-camera", device.Name);
                // A buffer of 8 * 4 * 3 bytes, three per pixel, is rejected before Enable.
                Assert.False(device.ReadFrame(new byte[8 * 4 * 3])); // not enabled yet
                Assert.True(device.Enable());
                using (StreamFormatList formats = device.StreamFormatList)
                using (StreamFormat format = formats[0])
                {
                    // A single format, matching the 8 x 4 picture.
                    Assert.Equal((1u, 8u, 4u), (formats.Count, format.Width, format.Height));
                    device.StreamFormat = format;
                }

                Assert.True(device.Play());
                // Polls up to 200 times, 5 ms apart, until the texture matches the picture pixel
                // for pixel.
                for (int i = 0; i < 200 && !device.Texture.GetPixels32().SequenceEqual(picture.Px); i++)
                {
                    Thread.Sleep(5);
                    device.Update();
                }
                // The frame is read before Stop but compared only after the device is stopped,
                // disabled and disposed, so a mismatch still leaves the device released.
                Color32[] frame = device.Texture.GetPixels32();
                device.Stop();
                device.Disable();
                device.Dispose();
                Assert.Equal(picture.Px, frame);
            }
            // Pairs with CamCap.Initialize above.
            CamCap.Finalize();
        }

        [Fact]
        public void CameraChoiceListsTheCamerasAgainWhenReopened()
        {
            new Picture(8, 4, 90).Save("a-camera");
            var holder = new GameObject("ChooseCamera");
            // Kept inactive while its fields are wired, so that the panel first runs on the
            // SetActive calls below.
            holder.SetActive(false);
            var panel = holder.AddComponent<ChooseCameraPanel>();
            panel.preview = new GameObject("Preview", typeof(RawImage)).GetComponent<RawImage>();
            panel.preview.transform.SetParent(new GameObject("PreviewFrame").transform);
            panel.imageRotation = panel.preview.gameObject.AddComponent<ImageRotation>();
            panel.NoDevicesTextGameObject = new GameObject("NoDevices");
            panel.ButtonsPanel = new GameObject("Buttons").transform;
            panel.DeviceButtonPrefab = new GameObject("DeviceButton", typeof(Button), typeof(Image));
            new GameObject("Label", typeof(Text)).transform.SetParent(panel.DeviceButtonPrefab.transform);
            panel.SaveButton = Add<Button>();

            holder.SetActive(true);
            holder.SetActive(false);
            // Opened, closed and opened again. After the reopen, the no-devices text is hidden and
            // the preview has a texture, so the camera was listed again.
            holder.SetActive(true);
            Assert.False(panel.NoDevicesTextGameObject.activeSelf);
            Assert.NotNull(panel.preview.texture);
        }
    }
}
