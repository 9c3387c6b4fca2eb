// The host's part, which Unity plays in the game: it loads the scene, sends the walk animation's
// events, and clicks for the player, one typed command a line. Debug output goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// A fixed seed, so that the same input plays the same day.
UnityEngine.Random.InitState(1);
var scene = new GameScene(12, 6);
Engine.Run(Time.deltaTime);
Console.WriteLine($"screen {Screen.width}x{Screen.height}, full screen {Screen.fullScreen}");
bool atDesk = false;

for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    var command = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
    Console.WriteLine("> " + line);
    switch (command[0])
    {
        case "start":
            scene.Game.StartDay();
            break;
        case "select" when int.TryParse(command[1], out int row) && row >= 0 && row < scene.Requests.InGameRequestModels.Count:
            scene.List.SelectRequest(row);
            break;
        case "confirm":
            scene.List.Confirm();
            break;
        case "deny":
            scene.List.Deny();
            break;
        case "end":
            scene.Game.EndDay();
            break;
        case "url":
            scene.Link.OnMouseDown();
            break;
        case "wait" when float.TryParse(command[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        default:
            Console.WriteLine("commands: start, select N (a shown row), confirm, deny, end, url, wait S (seconds), quit");
            continue;
    }
    Engine.Run(0.5f);
    PrintScreen();
    PlayVisitor();
}

// The walk clips' events: the visitor walks in when the day starts, and again after the reply to
// an answer, once it is typed and cleared. Frames run while the visitor types.
void PlayVisitor()
{
    RunWhileTyping();
    atDesk &= scene.VisitorAnimator.GetBool("StartingDay");
    if (scene.VisitorAnimator.GetBool("StartingDay") && (!atDesk || scene.VisitorAnimator.GetBool("GoOut")))
    {
        Console.WriteLine("a visitor walks in");
        scene.Requester.TriggerAudioFootstep(0);
        scene.Requester.TriggerAudioFootstep(1);
        scene.Requester.TriggerTextByAnim();
        atDesk = true;
        RunWhileTyping();
        Console.WriteLine("visitor: " + Flat(scene.Words.Text));
    }
}

// Runs frames until the 3D text has not changed for longer than the slowest keystroke, and prints
// each phrase that the visitor clears.
void RunWhileTyping()
{
    string shown = scene.Words.Text;
    for (float still = 0; still < 0.6f; still += Time.deltaTime)
    {
        Engine.Run(Time.deltaTime);
        if (scene.Words.Text != shown)
        {
            if (scene.Words.Text == "")
            {
                Console.WriteLine("visitor: " + Flat(shown));
            }
            shown = scene.Words.Text;
            still = 0;
        }
    }
}

void PrintScreen()
{
    Console.WriteLine("  visitor's words: " + Flat(scene.Words.Text));
    Console.WriteLine("  list: " + string.Join(" | ", scene.Rows.Where(r => r.Image.gameObject.activeSelf).Select((r, i) => $"{i}: ID {r.ID.text} {r.Name.text}")));
    var money = scene.MoneyText.color;
    Console.WriteLine($"  money text: {(money.g > money.r ? "green" : money.r > money.g ? "red" : "white")}, {(money.a > 0 ? "shown" : "hidden")}");
    Console.WriteLine($"  sanity effects: lights flicker {scene.Lights.GetBool("Flicker")}, ghosts shown {scene.Ghosts.Count(g => g.activeSelf)} of {scene.Ghosts.Length}, clock at {scene.Clock.position}");
    Console.WriteLine($"  curtain alpha: {scene.Curtain.alpha:0.00}");
    var selected = scene.Requests.CurrentSelectedRequest;
    Console.WriteLine($"state: cash {scene.Game.Cash}, sanity {scene.Game.Sanity}, odd IDs forbidden {scene.Game.OddProhibited}, selected {(selected == null ? "none" : $"ID {selected.ID} {selected.Name}")}");
}

static string Flat(string text) => string.Join(" ", text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries));
