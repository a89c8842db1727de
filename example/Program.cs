// The start: does the engine's part and runs the game for about 30 seconds of game time.
using System;
using CnControls;
using UnityEngine;

public static class Program {

    public static void Main()
    {
        scena.zbuduj();
        EngineHost.Frame();
        scena.menu.playGameOn();
        scena.mechy.rozpocznijTworzenieMechow();
        CnInputManager.SetAxis("Vertical", 1);
        // Ten passes with sekunda at 3, 6, … 30, each running three seconds of game time. sekunda
        // is the time reached after that pass's run, and pokaz prints it.
        for (int sekunda = 3; sekunda <= 30; sekunda += 3)
        {
            // The test comes before the run. The stick is let go and the shot fired at 3 s of game
            // time, so the line labelled 6 s is the first to show their effect.
            if (sekunda == 6)
            {
                CnInputManager.SetAxis("Vertical", 0);
                scena.strzal.strzelanie();
            }
            EngineHost.Run(3);
            pokaz(sekunda);
        }
    }

    static void pokaz(int sekunda)
    {
        mainCharacterCtrl g = scena.gracz;
        // {0,2} pads the seconds to two columns so the printed lines stay aligned.
        Console.WriteLine("[{0,2} s] score {1} | {2} | level {3} | {4} | summons {5} jetpacks {6} rockets {7} | player at {8}",
            sekunda, g.score.text, g.exp.text, g.level.text, g.hpGracza.text, g.invetory[0].text, g.invetory[1].text, g.invetory[2].text, g.transform.position);
        Console.WriteLine("       cars {0} | pedestrians {1} | pickups {2} | robots {3}", globalData.dataGlobal.liczbaAut,
            globalData.dataGlobal.liczbaCywili, globalData.dataGlobal.liczbaItemow, globalData.dataGlobal.liczbaMechow);
    }
}
