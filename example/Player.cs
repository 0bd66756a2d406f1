// A start: does the Unity player's part. It builds the scene that the scripts are wired to, runs its frames
// and takes typed commands for the AR tracker, the buttons and the mouse (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the one scene that the example and the tests share: BuildScene fills it, Run drives it one
/// command at a time, and State reads it back as text.
/// </summary>
public static class Player {
    public const float Step = 0.02f;                                                    // Duração de cada quadro
    public static InGameManager inGame;

    // Monta a cena: cada campo ligado a um objeto com o nome do campo
    public static void BuildScene() {
        // Clear empties the object list, the prefab table and Time.time, so each call to
        // BuildScene starts from the same state, as every test needs.
        Scene.Clear();
        GameObject scripts = new GameObject("Scripts");
        GameManager game = scripts.AddComponent<GameManager>();
        inGame = scripts.AddComponent<InGameManager>();
        game.UIInitial = new GameObject("UIInitial");
        Child(game.UIInitial, "Logo").AddComponent<Image>();
        Child(game.UIInitial, "Title").AddComponent<Image>();
        game.UIInGame = new GameObject("UIInGame");
        // Type.GetFields with no flags returns only public fields, so each public GameObject field
        // of InGameManager, such as camIsoFront, gets a fresh object named after it.
        foreach(FieldInfo f in typeof(InGameManager).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
            GameObject o = new GameObject(f.Name);
            f.SetValue(inGame, o);
            // Button fields get a Text child, which State and the tests read through
            // GetComponentInChildren<Text>.
            if(f.Name.StartsWith("UIBut"))
                Child(o, "Text").AddComponent<Text>();
        }
        // This must come after the loop, because panelInformativo stays null until the loop sets
        // it.
        inGame.infoText = Child(inGame.panelInformativo, "infoText").AddComponent<Text>();
        inGame.posInspection.transform.position = new Vector3(0, 1, 5);
        inGame.UIButPersp.SetActive(false);                                             // Nenhum script o mostra
        inGame.ARObjects = new[] { "Cubo", "Piramide" }.Select(name => {
            GameObject target = new GameObject(name);
            Child(target, "Mesh").AddComponent<MeshRenderer>().enabled = false;       // O rastreador a habilita enquanto vê o alvo
            // Resources.Add takes this same-named prefab out of the scene, so Resources.Load can
            // still reach it, but Piece and State never see it.
            Resources.Add(new GameObject(name));                                        // Prefab em branco
            return target;
        }).ToArray();
    }

    static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public static GameObject Piece() => Scene.objects.FirstOrDefault(o => o.GetComponent<BoxCollider>() != null);

    // Executa um comando e depois um quadro
    public static void Run(string line) {
        // Extra spaces are dropped. An empty line leaves w empty, so w[0] throws and Main prints
        // the usage line.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch(w[0]) {
            case "found":
            case "lost":
                // An unknown target name makes First throw, and Main reports that with the usage
                // line.
                inGame.ARObjects.First(o => o.name == w[1]).GetComponentInChildren<MeshRenderer>().enabled = w[0] == "found";
                break;
            case "press":
                // An unknown method name makes GetMethod return null, so this throws a
                // NullReferenceException. An exception thrown inside the method arrives wrapped in
                // a TargetInvocationException.
                typeof(InGameManager).GetMethod(w[1]).Invoke(inGame, null);
                break;
            case "drag":
                Input.mousePosition = new Vector3(N(1), N(2), 0);
                Input.mouseX = N(3);
                Input.mouseY = N(4);
                Piece()?.SendMessage("OnMouseDrag");
                // Zeroing the axes stops later Update calls from seeing the same motion again.
                // With no piece, the drag only sets and clears these values.
                Input.mouseX = Input.mouseY = 0;
                break;
            case "wait":
                // With the frame after the switch, wait 1.5 runs about 74 frames here plus one
                // more, about 1.5 s of Time.time. Float rounding in t can add one frame.
                for(float t = Step; t < N(1); t += Step)
                    Scene.Frame(Step);
                break;
            default:
                throw new FormatException();
        }
        // Every command ends with one frame, so the scripts react before State is printed.
        Scene.Frame(Step);
    }

    // O que o usuário vê
    public static string State() {
        // GameObject.Find skips inactive objects, so a deactivated splash reads as hidden.
        GameObject splash = GameObject.Find("UIInitial"), piece = Piece();
        // Only objects whose names start with UI, cam or panel are listed, in scene order.
        // Newlines in the texts are escaped so each entry stays on one output line.
        return "active: " + string.Join(" ", Scene.objects.Where(o => o.activeInHierarchy && new[] { "UI", "cam", "panel" }.Any(o.name.StartsWith)).Select(o => o.name))
            + "\nsplash: " + (splash == null ? "hidden" : "alpha " + string.Join(" ", splash.GetComponentsInChildren<Image>().Select(i => i.color.a.ToString("F2", CultureInfo.InvariantCulture))))
            + "\ninspect button: " + inGame.UIButInspect.GetComponentInChildren<Text>().text?.Replace("\n", "\\n")
            + "\ninfo: " + inGame.infoText.text?.Replace("\n", "\\n")
            + "\npiece: " + (piece == null ? "none" : piece.name + " at " + piece.transform.position + ", rotation " + piece.transform.rotation);
    }

    public static void Main() {
        BuildScene();
        Scene.Frame(Step);
        Console.WriteLine(State());
        string line;
        while((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            try {
                Run(line);
            } catch(TargetInvocationException e) {
                Console.WriteLine("error: " + e.InnerException.Message);                // Como o player, registra a exceção e segue
            } catch(Exception) {
                Console.WriteLine("? commands: found NAME, lost NAME, press METHOD, drag X Y DX DY, wait SECONDS, quit");
            }
            Console.WriteLine(State());
        }
    }
}
