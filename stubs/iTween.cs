// Stand-in for the iTween plug-in: the ValueTo tween that GameManager uses, linear only.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }

    Hashtable args;
    float startTime;

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for(int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.startTime = Time.time;
    }

    // Depois do "delay", envia "onupdate" a cada quadro com o valor de "from" até "to"; no fim, "oncomplete" uma vez
    void Update() {
        float from = (float)args["from"], to = (float)args["to"];
        // Unlike iTween, which defaults them, a missing "delay" or "time" key throws here.
        float t = (Time.time - startTime - (float)args["delay"]) / (float)args["time"];
        if(t < 0)
            return;
        gameObject.SendMessage((string)args["onupdate"], t < 1 ? from + (to - from) * t : to);
        if(t >= 1) {
            Destroy(this);
            ((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
        }
    }
}
