/*
 * Execute splits a command line on whitespace and dispatches on its first word. Each verb checks
 * its word count and numbers, and a line that fails a check or names an unknown verb falls through
 * to a message quoting the line and the usage. wait hands a duration to Host.Run, stick and swipe
 * set input axes, call sends a message to a named active object, spawn instantiates a Resources
 * prefab, and show reports the game state in one line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The player's input as typed commands: wait, stick, swipe, call, spawn and show.
public static class Commands
{
    const string Usage = "wait SECONDS | stick X Y | swipe X | call OBJECT METHOD [ARG] | spawn PATH [X Z] | show";
    /// <summary>
    /// Show lists each of these popup tags that has an active object.
    /// </summary>
    static readonly string[] PopupTags = { "LevelExit", "RateUs", "Loading", "LevelComplete", "LevelFail", "OutOfCoins", "LockedLevelScriptCoinVideo", "Popup" };
    static readonly string[] EnemyTags = { "Enemy", "Robot", "SuperVillian", "Tanks", "TrafficCar" };

    // Plays one command line; returns what to print, or null when the game's own output says it all.
    public static string Execute(string line)
    {
        // A null separator splits on any whitespace, and dropping empty entries makes a run of
        // spaces count once, so "stick  1   0" gives three words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return null;
        }
        float a, b;
        switch (words[0])
        {
            case "wait":
                // A negative or unparsable duration is rejected, while "wait 1.5" passes 1.5 to
                // Host.Run.
                if (words.Length == 2 && Number(words[1], out a) && a >= 0f)
                {
                    Host.Run(a);
                    return null;
                }
                break;
            case "stick":
                if (words.Length == 3 && Number(words[1], out a) && Number(words[2], out b))
                {
                    // Each axis is clamped to the stick's range, so "stick 2 -0.5" sets Horizontal
                    // to 1 and Vertical to -0.5.
                    CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp(a, -1f, 1f));
                    CrossPlatformInputManager.SetAxis("Vertical", Mathf.Clamp(b, -1f, 1f));
                    return null;
                }
                break;
            case "swipe":
                if (words.Length == 2 && Number(words[1], out a))
                {
                    ETCInput.SetAxis("HorizontalNew", a);
                    return null;
                }
                break;
            case "call":
                if (words.Length == 3 || words.Length == 4)
                {
                    return Call(words[1], words[2], words.Length == 4 ? words[3] : null);
                }
                break;
            case "spawn":
                if (words.Length == 2)
                {
                    return Spawn(words[1], null);
                }
                // The position lies on the ground plane: "spawn PATH 3 -4" places the object at
                // (3, 0, -4).
                if (words.Length == 4 && Number(words[2], out a) && Number(words[3], out b))
                {
                    return Spawn(words[1], new Vector3(a, 0f, b));
                }
                break;
            case "show":
                if (words.Length == 1)
                {
                    return Show();
                }
                break;
        }
        return "cannot read \"" + line.Trim() + "\": " + Usage;
    }

    static bool Number(string word, out float value)
    {
        // The invariant culture with NumberStyles.Float accepts a sign, a decimal point and an
        // exponent but no thousands separators, so "1,5" is not a number in any locale.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // The active object of that name (a clone answers to its prefab's name too).
    static GameObject Named(string name)
    {
        // GameObject.Find sees only active objects and returns null when none matches, so "X"
        // falls back to "X(Clone)".
        return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
    }

    // The button that a HUD tap goes through, as EventHandlerHUD's comments name it; null for
    // the other taps.
    static GameObject HudButton(EventHandlerHUD hud, string method)
    {
        switch (method)
        {
            case "Transform": return hud.transformationButton;
            case "StompAttack": return hud.StompAttackBtn;
            case "HeavyAttack": return hud.MissleFire;
            case "LightAttack": return hud.GunFire;
            case "BulletFire": return hud.FireAttack;
            case "CrocBiteAttack": return hud.biteAttackBtn;
        }
        return null;
    }

    // A button press or an engine message, sent as SendMessage does: ARG is a number, else the
    // active object of that name, else the word itself. The engine says when nothing receives it.
    // A tap on a HUD button that the game has turned off does nothing.
    static string Call(string objectName, string method, string arg)
    {
        GameObject target = Named(objectName);
        if (!target)
        {
            return "no active object named " + objectName;
        }
        EventHandlerHUD hud = target.GetComponent<EventHandlerHUD>();
        // Only an object carrying EventHandlerHUD has mapped buttons, so any other target, or an
        // unmapped method, skips the turned-off check.
        GameObject button = hud ? HudButton(hud, method) : null;
        if (button && !button.GetComponent<Button>().enabled)
        {
            return "the " + button.name + " button is turned off";
        }
        object value = null;
        float number;
        if (arg != null)
        {
            GameObject named = Named(arg);
            // A number wins over a name: "call OBJECT M 3" sends the float 3 even when an object
            // named 3 is active.
            value = Number(arg, out number) ? number : named ? (object)named : arg;
        }
        target.SendMessage(method, value);
        return null;
    }

    static string Spawn(string path, Vector3? position)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        // Without X and Z the clone keeps the prefab's own position and rotation; with them, its
        // rotation is reset to identity.
        GameObject spawned = position.HasValue
            ? UnityEngine.Object.Instantiate(prefab, position.Value, Quaternion.identity)
            : (GameObject)UnityEngine.Object.Instantiate(prefab);
        return "spawned " + spawned.name;
    }

    // One line of state.
    static string Show()
    {
        StringBuilder line = new StringBuilder();
        int level = UserPrefs.currentLevel;
        // The target comes from Constants.LevelTargetPoints by level, so level 3 with 12 points
        // reads "points 12/60".
        line.Append("level ").Append(level)
            .Append(" | points ").Append(Variables.points).Append('/').Append(Constants.LevelTargetPoints[level]);
        // refs is null on a scene without References, and the HUD and player parts are then left
        // out.
        References refs = References.Instance;
        if (refs && refs._eventHandlerHUD)
        {
            line.Append(" label \"").Append(refs._eventHandlerHUD.preyCountLabel.text).Append('"');
        }
        if (refs && refs.player)
        {
            Vector3 p = refs.player.position;
            // Values use one decimal and the invariant culture, so health 87.46 prints as 87.5,
            // and facing is the yaw in whole degrees.
            line.Append(" | health ").Append(refs._playerHealthController.health.ToString("0.0", CultureInfo.InvariantCulture))
                .Append(" at (").Append(p.x.ToString("0.0", CultureInfo.InvariantCulture)).Append(", ")
                .Append(p.z.ToString("0.0", CultureInfo.InvariantCulture)).Append(')')
                .Append(" facing ").Append(refs.player.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture))
                .Append(" | form ").Append(refs._playerController.Robo.activeSelf ? "robot" : "dragon");
        }
        // GameManager.Instance creates a persistent GameManager when none exists, so this part
        // always has a state to print.
        line.Append(" | state ").Append(GameManager.Instance.GetCurrentGameState())
            .Append(" | timeScale ").Append(Time.timeScale.ToString(CultureInfo.InvariantCulture))
            .Append(" | coins ").Append(UserPrefs.totalCoins)
            .Append(" | popups [").Append(string.Join(", ", PopupTags.Where(t => GameObject.FindWithTag(t)))).Append(']')
            .Append(" | enemies");
        foreach (string tag in EnemyTags)
        {
            // FindGameObjectsWithTag counts only active objects, giving output such as "enemies
            // Enemy 4 Robot 0 SuperVillian 0 Tanks 0 TrafficCar 2".
            line.Append(' ').Append(tag).Append(' ').Append(GameObject.FindGameObjectsWithTag(tag).Length);
        }
        return line.ToString();
    }
}
