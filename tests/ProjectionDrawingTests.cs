/*
 * Checks the example's inspection screen end to end. The constructor rebuilds the shared static
 * scene with Player.BuildScene and runs one frame so the scripts start. Each test then sends
 * Player.Run commands and asserts on InGameManager's objects, the active cameras, the info and
 * button texts, and the piece's transform. xUnit creates a new instance for each test, so every
 * test begins from a fresh scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Cada teste parte de uma cena nova, montada como o exemplo a monta
public class ProjectionDrawingTests {
    /// <summary>
    /// These must match the scripts' strings exactly, including the space before the line break in
    /// the orthogonal texts.
    /// </summary>
    const string FrontText = "Projeção Ortogonal \nFrontal (Eixo Z)";
    const string PerspText = "Projeção Perspectiva\n(Giro Livre)";
    readonly InGameManager g;
    readonly GameObject[] viewButtons, cameras;

    public ProjectionDrawingTests() {
        Player.BuildScene();
        Scene.Frame(Player.Step);
        g = Player.inGame;
        viewButtons = new[] { g.UIButIsoTop, g.UIButIsoBot, g.UIButIsoLeft, g.UIButIsoRight, g.UIButIsoFront, g.UIButIsoBack };
        cameras = new[] { g.camIsoTop, g.camIsoBot, g.camIsoLeft, g.camIsoRight, g.camIsoFront, g.camIsoBack, g.camPersp };
    }

    /// <summary>
    /// The cameras are returned in array order. Comparing with a one-element array therefore checks
    /// that exactly that camera, and no other, is active.
    /// </summary>
    GameObject[] ActiveCameras() => cameras.Where(c => c.activeSelf).ToArray();

    [Fact]
    public void SplashFadesOutThenHides() {
        GameObject splash = GameObject.Find("UIInitial");
        StringWriter log = new StringWriter();
        // Everything the scripts write to the console from here on goes into log, so the last
        // assertion also proves nothing else was printed.
        Console.SetOut(log);
        Player.Run("wait 1.5");
        Assert.True(splash.activeSelf);
        // Counting the constructor's frame, about 1.5 s have passed, and each splash image is
        // expected at roughly half alpha, within 0.45 to 0.55.
        Assert.All(splash.GetComponentsInChildren<Image>(), i => Assert.InRange(i.color.a, 0.45f, 0.55f));
        Player.Run("wait 0.6");
        Assert.False(splash.activeSelf);
        Assert.Equal("Finished initial images", log.ToString().Trim());
    }

    [Fact]
    public void InspectButtonShowsWhileAPieceIsSeen() {
        // Before any target is found, the inspect button starts hidden.
        Assert.False(g.UIButInspect.activeSelf);
        Player.Run("found Cubo");
        Assert.True(g.UIButInspect.activeSelf);
        Assert.Equal("Inspecionar\nPeça", g.UIButInspect.GetComponentInChildren<Text>().text);
        Player.Run("lost Cubo");
        Assert.False(g.UIButInspect.activeSelf);
    }

    [Fact]
    public void InspectShowsACopyInTheFrontViewUntilPressedAgain() {
        Player.Run("found Piramide");
        Player.Run("press BotInspect");
        GameObject piece = Player.Piece();
        Assert.Equal("Piramide(Clone)", piece.name);
        Assert.Equal(g.posInspection.transform.position, piece.transform.position);
        Assert.NotNull(piece.GetComponent<ObjectRotate>());
        Assert.All(viewButtons.Append(g.panelInformativo), b => Assert.True(b.activeSelf));
        Assert.Equal(new[] { g.camIsoFront }, ActiveCameras());
        Assert.Equal(FrontText, g.infoText.text);
        Assert.Equal("Realidade\nAumentada", g.UIButInspect.GetComponentInChildren<Text>().text);

        Player.Run("lost Piramide");                                                    // Inspecionando, perder a peça não muda nada
        Assert.Same(piece, Player.Piece());
        Assert.True(g.UIButInspect.activeSelf && g.camIsoFront.activeSelf);

        Player.Run("press BotInspect");
        Assert.Null(Player.Piece());
        // A second press ends inspection: the copy is destroyed and every view button, camera,
        // panel and the inspect button is hidden.
        Assert.All(viewButtons.Concat(cameras).Append(g.UIButInspect).Append(g.panelInformativo), o => Assert.False(o.activeSelf));
        Assert.Equal("Inspecionar\nPeça", g.UIButInspect.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void EachViewShowsOnlyItsCameraAndTextAndResetsTheRotation() {
        Player.Run("found Cubo");
        Player.Run("press BotInspect");
        var views = new (string, GameObject, string)[] {
            ("BotIsoTop", g.camIsoTop, "Projeção Ortogonal \nSuperior (Eixo Y)"),
            ("BotIsoBottom", g.camIsoBot, "Projeção Ortogonal \nInferior (Eixo Y)"),
            ("BotIsoLeft", g.camIsoLeft, "Projeção Ortogonal \nEsquerda (Eixo X)"),
            ("BotIsoRight", g.camIsoRight, "Projeção Ortogonal \nDireita (Eixo X)"),
            ("BotIsoBack", g.camIsoBack, "Projeção Ortogonal \nTraseira (Eixo Z)"),
            ("BotIsoFront", g.camIsoFront, FrontText) };
        foreach(var (method, camera, text) in views) {
            // Dragging first turns the piece away from identity, so the check after each press
            // really shows a reset and not an untouched rotation.
            Player.Run("drag 400 300 5 3");
            Player.Run("press " + method);
            Assert.Equal(new[] { camera }, ActiveCameras());
            Assert.Equal(text, g.infoText.text);
            // Quaternion has no custom equality, so this compares all four floats exactly.
            Assert.Equal(Quaternion.identity, Player.Piece().transform.rotation);
        }
    }

    [Fact]
    public void DragInTheMiddleTurnsThePieceToPerspectiveAndTheBorderDoesNothing() {
        Player.Run("found Cubo");
        Player.Run("press BotInspect");
        Transform piece = Player.Piece().transform;
        // Each point lies near an edge of the stub's 800 by 600 screen: x 100 or 700, or y 100 or
        // 500. Only 400 300, the centre, counts as a drag in the middle.
        foreach(string border in new[] { "100 300", "700 300", "400 100", "400 500" }) {
            Player.Run("drag " + border + " 5 3");
            Assert.Equal(Quaternion.identity, piece.rotation);
            Assert.Equal(FrontText, g.infoText.text);
        }

        Player.Run("drag 400 300 5 0");
        // The expected value is the y of a turn of 500 × Deg2Rad ≈ 8.73 degrees: sin(8.73 ×
        // Deg2Rad / 2) ≈ 0.0761, negated here. It is checked to 5 decimals.
        Assert.Equal(-Math.Sin(5 * 100 * Mathf.Deg2Rad * Mathf.Deg2Rad / 2), piece.rotation.y, 5);
        Assert.Equal(PerspText, g.infoText.text);

        Player.Run("press BotIsoLeft");                                                 // Uma vista volta a permitir o texto de perspectiva
        Player.Run("drag 400 300 0 5");
        // The vertical drag of 5 gives the same size of turn, now about the x axis and with a
        // positive sign.
        Assert.Equal(Math.Sin(5 * 100 * Mathf.Deg2Rad * Mathf.Deg2Rad / 2), piece.rotation.x, 5);
        Assert.Equal(PerspText, g.infoText.text);
    }
}
