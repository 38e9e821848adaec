/*
 * Builds the map-choice scene and the three map scenes from Make helpers, wiring each script's
 * public fields to the objects, clips and curves made beside it. Racing gives every map button the
 * same three particles, click clip and loading screen. Map lays out a road loop scaled by the map
 * number, four hidden cars with select buttons, run buttons and speed bars, then adds that
 * number's driving script, fills its fields by name, and hands it, a ranking script and the
 * selection script to the play button.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using static Example.Make;

namespace Example
{
    public static partial class Scenes
    {
        // The map choice.
        static void Racing()
        {
            var click = Clip("Click");
            Camera("Main Camera", null, 0, 0, -10, 0, "MainCamera");
            var loadScenes = LoadingScreen();
            // Made once and shared: every map button gets all three, in the order Map1, Map2,
            // Map3.
            var particles = Each(3, i => Particle("Map" + (i + 1) + "Particle", null));
            for (int i = 0; i < 3; i++)
            {
                // Map buttons sit at x -6, 0 and 6, each 5 by 4.
                var map = Button("Map" + (i + 1) + "ImgForUI", null, -6 + 6 * i, 0, 0, 5, 4).AddComponent<MoveToMap>();
                map.map1Particle = particles[0];
                map.map2Particle = particles[1];
                map.map3Particle = particles[2];
                map.loadScene = loadScenes;
                map.buttonClip = click;
            }
            var back = Button("BackToGarage", null, -9.5f, 5, 0, 1.5f, 1.5f).AddComponent<BackToGarageFromRacing>();
            back.ButtonClip = click;
            back.loadScene = loadScenes;
            var managers = Obj("RacingManagers", null, 0, 0, 0);
            managers.AddComponent<AndroidScriptGarage>().loadScene = loadScenes;
            managers.AddComponent<InputEnabble>();
        }

        // Map 1, 2 or 3: a road loop, four cars to choose, their hold-to-drive buttons, and that map's driving script.
        static void Map(int number)
        {
            var click = Clip("Click");
            var curve = Linear();
            var camera = Camera("Main Camera", null, 0, 0, -10, 0, "MainCamera");
            // Road scale grows with the map: 1.05, 1.10 and 1.15 for maps 1 to 3.
            float size = 1 + 0.05f * number;
            var road = Obj("Road", null, 0, 0, 0);
            // Eight x,y pairs around a loop, counter-clockwise from the lower left.
            float[,] points = { { -7, -3 }, { 0, -3.5f }, { 7, -3 }, { 8, 0 }, { 7, 3 }, { 0, 3.5f }, { -7, 3 }, { -8, 0 } };
            // Point1 to Point8 under Road, scaled; on map 2 Point1 is at (-7.7, -3.3).
            var roadsPoint = Each(8, i => Obj("Point" + (i + 1), road, points[i, 0] * size, points[i, 1] * size, 0).transform);
            // Cars start inactive in a row from the first road point, 0.6 apart: on map 1 at x
            // -7.35, -6.75, -6.15 and -5.55.
            var cars = Each(4, i => Off(Quad("Car" + (i + 1), null, -7 * size + 0.6f * i, -3 * size, -0.5f, 1, 0.6f)));
            var selectButtons = Each(4, i => Button("Car_" + (i + 1) + "_Image", null, -9.5f, 3 - 2 * i, -1, 1.5f, 1.5f));
            // Run buttons lie along the bottom at x -7.5, -2.5, 2.5 and 7.5.
            var runButtons = Each(4, i => Quad("Car" + (i + 1) + "Button", null, -7.5f + 5 * i, -5, -1, 3, 1.5f));
            // Each run button gets a thin child quad one unit above it, named by swapping Button
            // for Speed (Car1Button gives Car1Speed); its shared material, not the quad, is
            // collected, so the driving script's filler fields hold those materials.
            var fillers = runButtons.Select(button => Quad(button.name.Replace("Button", "Speed"), button, 0, 1, 0, 3, 0.3f).GetComponent<Renderer>().sharedMaterial).ToArray();

            var selection = Obj("CheckForCarDrive", null, 0, 0, 0).AddComponent<CheckForCarDrive>();
            var play = Button("PlayButton", null, 0, 0, -2);
            selection.cam = camera;
            (selection.car1, selection.car2, selection.car3, selection.car4) = (cars[0], cars[1], cars[2], cars[3]);
            selection.playButton = play;
            (selection.Car1SelBtn, selection.Car2SelBtn, selection.Car3SelBtn, selection.Car4SelBtn) = (selectButtons[0], selectButtons[1], selectButtons[2], selectButtons[3]);
            selection.carRunButtons = runButtons;
            selection.curve = curve;
            selection.progreessbarOff = new GameObject[0];
            selection.CarSelClip = click;

            var driving = Obj("CarDriving", null, 0, 0, 0);
            var blast = Clip("Blast", 1);
            // The driving script's buttons run Car3Button, Car4Button, Car1Button, Car2Button,
            // unlike carRunButtons on the selection script.
            var buttons = new[] { runButtons[2], runButtons[3], runButtons[0], runButtons[1] };
            var carTransforms = cars.Select(car => car.transform).ToArray();
            var button = play.AddComponent<PlayButton>();
            MonoBehaviour script;
            // Only map 1 gets the four blast particles, and only the PlayButton field for this map
            // number is set.
            if (number == 1)
            {
                var map1 = driving.AddComponent<CarDriving>();
                (map1.blast1, map1.blast2, map1.blast3, map1.blast4) = (Particle("Blast1", driving), Particle("Blast2", driving), Particle("Blast3", driving), Particle("Blast4", driving));
                script = button.Map1Script = map1;
            }
            else if (number == 2) script = button.Map2Script = driving.AddComponent<CarDriving1>();
            else script = button.Map3Script = driving.AddComponent<CarDriving2>();
            // The three maps' driving scripts have the same fields.
            dynamic fields = script;
            // Members are found by name at run time; one missing from a script throws a
            // RuntimeBinderException here.
            fields.roadsPoint = roadsPoint;
            fields.buttons = buttons;
            (fields.car1, fields.car2, fields.car3, fields.car4) = (carTransforms[0], carTransforms[1], carTransforms[2], carTransforms[3]);
            fields.cam = camera;
            fields.curve = curve;
            (fields.filler1, fields.filler2, fields.filler3, fields.filler4) = (fillers[0], fillers[1], fillers[2], fillers[3]);
            fields.BlastCarClip = blast;
            // The driving script is left disabled at load; the play button keeps a reference to
            // it.
            script.enabled = false;

            var ranking = driving.AddComponent<RankingCar>();
            // Ranking starts disabled too and is reached through the play button's rankScript.
            ranking.enabled = false;
            button.rankScript = ranking;
            button.carSelectionScript = selection;
            button.curve = curve;
            button.OneTwoThreeGoText = Text("CountText", null, 0, 2, -2);
            button.PlayBtn = play.transform;
            button.playButtonClip = click;
            button.timeToGoRacing = Clip("TimeToGoRacing", 1.5f);

            Button("BackToMap", null, -9.5f, 5, 0, 1.5f, 1.5f).AddComponent<BackToMap>().ButtonClip = click;
            var managers = Obj("MapManagers", null, 0, 0, 0);
            managers.AddComponent<AndroidScriptMap>();
            managers.AddComponent<InputEnabble>();
        }
    }
}
