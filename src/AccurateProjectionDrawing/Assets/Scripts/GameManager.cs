using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public GameObject UIInitial;                                                // Painel Inicial
    public GameObject UIInGame;                                                 // Painel do Ambiente Aumentado

    Image[] initialImages;                                                      // Array que armazena sprites do painel inicial para alterar o Alpha Value

    void Awake() {
        UIInitial.SetActive(true);                                              // Torna a UI da tela de Divulgação Visível

        // Runs after SetActive(true) because GetComponentsInChildren skips inactive objects by
        // default.
        initialImages = UIInitial.GetComponentsInChildren<Image>();             // Armazena Sprites (componentes da imagem)

        // Waits 1 s, then fades alpha linearly from 1 to 0 over 1 s, so the panel disappears about
        // 2 s after Awake.
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 1.0f,                                                       // Começa visível
            "to", 0.0f,                                                         // Termina invisível
            "onupdate", "InitialImagesAlphaUpdate",                             // Armazena função que será chamada a cada frame
            "delay", 1.0f,                                                      // Delay para função começar
            "time", 1.0f,                                                       // Duração máxima do tween
            "oncompletetarget", this.gameObject,                                // Quando a função terminar, chama função deste GameObject 
            "oncomplete", "FinishedInitialImages",
            "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// iTween calls this by name each frame, so renaming it silently breaks the fade.
    /// </summary>
    void InitialImagesAlphaUpdate(float value) {

        // Permite alterar o Alpha Value das Imagens
        for (int i = 0; i < initialImages.Length; i++) {
            // Color is a struct, so a new one is assigned that keeps the RGB values.
            initialImages[i].color = new Color(initialImages[i].color.r, initialImages[i].color.g, initialImages[i].color.b, value);
        }
    }

    void FinishedInitialImages() {
        Debug.Log("Finished initial images");
        UIInitial.SetActive(false);
    }
}
