/*
 * Drives the inspection mode of the augmented view. Each frame, Update scans ARObjects for the
 * first one whose own or child MeshRenderer is enabled. It shows the inspect button while one is
 * found and resets the inspect and view buttons, the cameras and the inspection copy when none is.
 * The inspect button toggles state: entering loads a copy of the found object from Resources at
 * posInspection, shows the six orthographic view buttons and starts on the front camera, while
 * leaving resets everything. Each orthographic button enables exactly one of the seven cameras and
 * rewrites infoText, and ObjectRotate calls BotPersp when the copy is first dragged.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameManager : MonoBehaviour {
    public GameObject UIButInspect;                                                     // BOTÃO INSPECIONAR PEÇA
    public GameObject UIButIsoTop;                                                      // BOTÃO VISTA SUPERIOR
    public GameObject UIButIsoBot;                                                      // BOTÃO VISTA INFERIOR
    public GameObject UIButIsoLeft;                                                     // BOTÃO VISTA LATERAL ESQUERDA
    public GameObject UIButIsoRight;                                                    // BOTÃO VISTA LATERAL DIREITA
    public GameObject UIButIsoFront;                                                    // BOTÃO VISTA FRONTAL
    public GameObject UIButIsoBack;                                                     // BOTÃO VISTA TRASEIRA
    public GameObject UIButPersp;                                                       // BOTÃO VISTA PERSPECTIVA
    public GameObject camIsoTop;                                                        // CÂMERA QUE RENDERIZA A VISTA SUPERIOR
    public GameObject camIsoBot;                                                        // CÂMERA QUE RENDERIZA A VISTA INFERIOR
    public GameObject camIsoLeft;                                                       // CÂMERA QUE RENDERIZA A VISTA LATERAL ESQUERDA

    public GameObject camIsoRight;                                                      // CÂMERA QUE RENDERIZA A VISTA LATERAL DIREITA
    public GameObject camIsoFront;                                                      // CÂMERA QUE RENDERIZA A VISTA FRONTAL
    public GameObject camIsoBack;                                                       // CÂMERA QUE RENDERIZA A VISTA TRASEIRA
    public GameObject camPersp;                                                         // CÂMERA QUE RENDERIZA A VISTA PERSPECTIVA
    public GameObject panelInformativo;                                                 // PAINEL DE INFORMAÇÕES DA TELA
    public GameObject posInspection;                                                    // POSIÇÃO DO OBJETO PARA INSPECIONAR
    public GameObject[] ARObjects;                                                      // LISTA DE PREFABS DOS OBJETOS

    public Text infoText;                                                               // TEXTO INFORMATIVO SOBRE AS VISTAS

    /// <summary>
    /// True when the latest scan found an AR object with an enabled renderer; while inspecting, the
    /// scan is skipped, so it keeps the value it had when inspection began.
    /// </summary>
    bool foundEnabledObject;
    /// <summary>
    /// Set by BotInspect; while true, scanning stops, so losing sight of the AR object does not
    /// tear down the inspection copy.
    /// </summary>
    bool isInspecting;

    /// <summary>
    /// Last AR object found by the scan; its name is the Resources path loaded by BotInspect, and
    /// it is not cleared when nothing is found.
    /// </summary>
    GameObject foundGameObject;
    /// <summary>
    /// Copy shown while inspecting; ResetButtons destroys it and BotInspect creates a new one on
    /// each entry.
    /// </summary>
    GameObject inspectionGameObject;

    void Start() {
        foundEnabledObject = false;
        isInspecting = false;

        ResetButtons();
    }

    /// <summary>
    /// Scanning runs before ButtonsManager so the inspect button reflects this frame's result: a
    /// reset hides it, and ButtonsManager shows it again only when something was found.
    /// </summary>
    void Update() {

        MonitorARObjects();
        ButtonsManager();
    }


    void MonitorARObjects() {

        if(isInspecting)
            return;

        foundEnabledObject = false;

        for(int i = 0; i < ARObjects.Length; i++) {


            // && binds tighter than ||, so this matches when the object's own MeshRenderer exists
            // and is enabled, or when GetComponentInChildren returns one that is enabled; only the
            // first match in array order is kept.
            if(ARObjects[i].GetComponent<MeshRenderer>() != null && ARObjects[i].GetComponent<MeshRenderer>().enabled || ARObjects[i].GetComponentInChildren<MeshRenderer>() != null && ARObjects[i].GetComponentInChildren<MeshRenderer>().enabled) {

                foundEnabledObject = true;
                foundGameObject = ARObjects[i];
                break;

            }


        }

        // With nothing visible, the UI is reset on every frame, which also destroys any leftover
        // inspection copy.
        if(!foundEnabledObject)
            ResetButtons();
    }

    void ButtonsManager() {

        // This only ever shows the button and leaves hiding to ResetButtons, so the button stays
        // up for every frame an object is found, including during inspection.
        if(!foundEnabledObject)
            return;

            
        UIButInspect.SetActive(true);
    }



    void ResetButtons() {

        // Restores the label that BotInspect swaps, since the same button is used both to enter
        // and to leave inspection.
        UIButInspect.GetComponentInChildren<Text>().text = "Inspecionar\nPeça";
        UIButInspect.SetActive(false);
        UIButIsoBot.SetActive(false);
        UIButIsoLeft.SetActive(false);
        UIButIsoRight.SetActive(false);
        UIButIsoTop.SetActive(false);
        UIButIsoFront.SetActive(false);
        UIButIsoBack.SetActive(false);

        panelInformativo.SetActive(false);


        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(false);

        // The null check lets this run from Start and from every empty scan before any copy
        // exists.
        if(inspectionGameObject != null)
            Destroy(inspectionGameObject);
    }

    public void BotInspect () {

        // Acts as a toggle: the first press enters inspection, and the next press leaves it
        // through ResetButtons.
        if(!isInspecting) {
            panelInformativo.SetActive(true);

            isInspecting = true;
            UIButInspect.GetComponentInChildren<Text>().text = "Realidade\nAumentada";
            UIButIsoBot.SetActive(true);
            UIButIsoLeft.SetActive(true);
            UIButIsoRight.SetActive(true);
            UIButIsoTop.SetActive(true);
            UIButIsoFront.SetActive(true);
            UIButIsoBack.SetActive(true);

            // Loads the asset whose Resources path equals the found object's name (for an object
            // named A, the asset at Resources/A) and places it at posInspection with no rotation.
            inspectionGameObject = Instantiate(Resources.Load(foundGameObject.gameObject.name), posInspection.transform.position, Quaternion.identity) as GameObject;
            // ObjectRotate depends on OnMouseDrag, which Unity only sends to objects with a
            // collider, so a collider is added alongside the rotation script.
            inspectionGameObject.AddComponent<BoxCollider>();
            inspectionGameObject.AddComponent<ObjectRotate>();

            // Inspection starts on the front view, which also resets the copy's rotation and its
            // hasRotated flag.
            BotIsoFront();
            
        } else {
            isInspecting = false;
            ResetButtons();
        }
    }

    /// <summary>
    /// Called by ObjectRotate on the first drag after a view is chosen; it changes only the panel
    /// and the text and leaves the current camera enabled.
    /// </summary>
    public void BotPersp () {

        panelInformativo.SetActive(true);
        infoText.text = "Projeção Perspectiva\n(Giro Livre)";
    }
    
    public void BotIsoFront () {
        
        // Clearing hasRotated lets the next drag switch the text to perspective again, and
        // resetting the rotation means the fixed camera sees the piece in its unrotated pose.
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(true);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(false);


        infoText.text = "Projeção Ortogonal \nFrontal (Eixo Z)";
    }
    
    public void BotIsoBack () {

        
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(true);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(false);
        infoText.text = "Projeção Ortogonal \nTraseira (Eixo Z)";
    }

    public void BotIsoTop () {

        
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(true);
        infoText.text = "Projeção Ortogonal \nSuperior (Eixo Y)";
    }
    
    public void BotIsoBottom () {

        
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(true);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(false);
        infoText.text = "Projeção Ortogonal \nInferior (Eixo Y)";
    }

    public void BotIsoLeft () {

        
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(true);
        camIsoRight.SetActive(false);
        camIsoTop.SetActive(false);
        infoText.text = "Projeção Ortogonal \nEsquerda (Eixo X)";
    }
    
    public void BotIsoRight () {

        
        inspectionGameObject.GetComponent<ObjectRotate>().hasRotated = false;
        inspectionGameObject.transform.rotation = Quaternion.identity;

        panelInformativo.SetActive(true);
        camPersp.SetActive(false);
        camIsoBack.SetActive(false);
        camIsoBot.SetActive(false);
        camIsoFront.SetActive(false);
        camIsoLeft.SetActive(false);
        camIsoRight.SetActive(true);
        camIsoTop.SetActive(false);
        infoText.text = "Projeção Ortogonal \nDireita (Eixo X)";
    }

}
