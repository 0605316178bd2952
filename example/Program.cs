// The host's part: builds the scene, runs the first frame, then takes one typed command a line
// (see README.md) until the end of its input; one frame passes after each command.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Build returns every object by its name, and commands look their targets up in that map; the
// first step then runs Start for the scripts that are already active.
var objects = Scene.Build();
Engine.Step(Scene.Frame);
string line;
while ((line = Console.ReadLine()) != null)
{
    // The split gives at most three words and the third keeps its spaces, so "type
    // SaveCharacterName Ann Lee" leaves "Ann Lee" as the value.
    var words = line.Trim().Split(' ', 3);
    string rest = words.Length > 2 ? words[2] : null;
    try
    {
        if (words[0] == "")
        {
            // The continue skips the step at the loop's end, so a blank line passes no time.
            continue;
        }
        else if (words[0] == "pref")
        {
            // A whole number is stored as an int and anything else as a string: "pref Armor 3"
            // stores int 3, "pref Armor2 true" stores the string "true", and a missing value
            // stores "".
            if (int.TryParse(rest, out int number))
            {
                PlayerPrefs.SetInt(words[1], number);
            }
            else
            {
                PlayerPrefs.SetString(words[1], rest ?? "");
            }
        }
        else if (words[0] == "wait")
        {
            // "wait 1.5" steps 15 frames, and the step after each command adds one more.
            Scene.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (!objects.TryGetValue(words[0] == "type" || words[0] == "show" ? words[1] : words[0], out var target))
        {
            // type and show name their object in the second word; every other command names the
            // object first and the method second.
            Console.WriteLine("no object " + line);
        }
        else if (words[0] == "type")
        {
            target.GetComponent<InputField>().text = rest ?? "";
        }
        else if (words[0] == "show")
        {
            Show(target, "");
        }
        else if (words.Length > 1 && words[1] == "SetActive")
        {
            target.SetActive(bool.Parse(rest));
        }
        else
        {
            // What a button's On Click entry does: the public method of a script on that object.
            var (script, method) = target.GetComponents<MonoBehaviour>()
                .Select(s => (s, s.GetType().GetMethod(words.Length > 1 ? words[1] : "")))
                .FirstOrDefault(found => found.Item2 != null);
            // The first script that has a public method of that name is called; a name with two
            // overloads makes GetMethod throw AmbiguousMatchException, which the catch prints.
            if (method == null)
            {
                Console.WriteLine("no method " + line);
            }
            else
            {
                // Every parameter gets the same value, converted to its type: "Levels
                // OpenMissionDetails 6" passes int 6, while a missing value for an int parameter
                // throws InvalidCastException.
                var arguments = method.GetParameters().Select(p => Convert.ChangeType(rest, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets the script's own exception reach the catch under its
                // own type name rather than as TargetInvocationException.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
    catch (Exception e)
    {
        // A failed command prints its exception type and message, and its frame still passes.
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    Engine.Step(Scene.Frame);
}

static void Show(GameObject o, string indent)
{
    string shown = indent + o.name + (o.activeSelf ? " active" : " hidden");
    if (o.GetComponent<Text>() is Text text)
    {
        shown += " \"" + text.text + "\"" + (text.font != null ? " font " + text.font.name : "");
    }
    if (o.GetComponent<InputField>() is InputField field)
    {
        shown += " \"" + field.text + "\"";
    }
    if (o.GetComponent<Image>() is Image image)
    {
        shown += " colour " + Scene.Hex(image.color) + (image.sprite != null ? " " + image.sprite.name : "");
    }
    if (o.GetComponent<Button>() is Button button)
    {
        shown += button.interactable ? " interactable" : " not-interactable";
    }
    if (o.GetComponent<Animator>() is Animator animator)
    {
        shown += animator.enabled ? " animating" : " still";
    }
    Console.WriteLine(shown);
    for (int i = 0; i < o.transform.GetChildCount(); i++)
    {
        Show(o.transform.GetChild(i).gameObject, indent + "  ");
    }
}
