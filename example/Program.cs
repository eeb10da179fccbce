// Plays the game from typed commands, one a line, and prints what a player would see.
using System;
using System.Globalization;
using UnityEngine;

Scene scene = new Scene();
// The first frame runs every script's Start, and StateMachine's Start shows the MENU screen, so
// the first printout already shows a screen.
Loop.Frame();
Montre();
string line;
// ReadLine gives null at the end of input, which ends the loop.
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries drops extra spaces, so "frames  10" still counts as two words.
    string[] mots = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int n = 0;
    float h = 0;
    float v = 0;
    State ecran;
    if (mots.Length == 2 && mots[0] == "niveau" && int.TryParse(mots[1], out n))
    {
        scene.machine.SetLevel(n);
    }
    else if (mots.Length == 2 && mots[0] == "ecran" && Enum.TryParse(mots[1], true, out ecran) && Enum.IsDefined(ecran))
    {
        // Enum.TryParse with ignoreCase accepts a name in any case, and also any numeric string.
        // The IsDefined check above rejects numbers that name no State.
        scene.machine.SetEcran((int)ecran);
    }
    else if (mots.Length == 3 && mots[0] == "axes" && float.TryParse(mots[1], CultureInfo.InvariantCulture, out h) && float.TryParse(mots[2], CultureInfo.InvariantCulture, out v))
    {
        // InvariantCulture makes "0.5" parse with a dot on any system. The values stay held for
        // every later frame until another "axes" command changes them.
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
    }
    else if (mots.Length == 2 && mots[0] == "clic" && int.TryParse(mots[1], out n))
    {
        // The click is only seen during the next frame, so it does nothing until a "frames"
        // command runs.
        Input.Click(n);
    }
    else if (mots.Length == 2 && mots[0] == "frames" && int.TryParse(mots[1], out n))
    {
        // A count of zero or less runs no frame, but the state is still printed.
        for (int i = 0; i < n; i++)
        {
            Loop.Frame();
        }
    }
    else
    {
        Console.WriteLine("unknown command: " + line + " (niveau N, ecran NOM, axes H V, clic B, frames N)");
        // An unknown command prints no state.
        continue;
    }
    Montre();
}

void Montre()
{
    StateMachine machine = scene.machine;
    Transform poule = scene.poule.transform;
    // FindIndex gives -1 when no screen is active, and casting -1 to State prints "-1".
    string ecran = ((State)Array.FindIndex(machine.ecrans, e => e.activeSelf)).ToString();
    // Atan2(x, z) gives the heading about the vertical axis: forward (0,0,1) gives 0 and forward
    // (1,0,0) gives 90.
    double cap = Math.Round(Math.Atan2(poule.forward.x, poule.forward.z) * 180 / Math.PI);
    Console.WriteLine(ecran + " | level " + machine.level + " vie " + machine.vie + " monstretue " + machine.monstretue
        + " | monstres " + scene.game.scoremonstre.text + " oeufs " + scene.poule.scoreoeuf.text + " eclair " + scene.poule.eclair.text
        + " | poule " + poule.position + " cap " + cap + (poule.GetComponent<Animator>().GetBool("Run") ? " run" : " still")
        + " | fleur " + (scene.nid.timerActive ? "on" : "off") + " | poussins " + string.Join(" ", scene.Poussins()));
    // Inactive prefabs are skipped by FindObjectsOfType, so only live copies are listed.
    foreach (MonstreB monstre in UnityEngine.Object.FindObjectsOfType<MonstreB>())
    {
        Console.WriteLine("  " + monstre.gameObject.tag + " " + monstre.transform.position);
    }
    foreach (pickFlower fleur in UnityEngine.Object.FindObjectsOfType<pickFlower>())
    {
        Console.WriteLine("  flower " + fleur.transform.position);
    }
}
