/*
 * Switches among scene effect objects by name. ShowEffect activates each entry whose name matches
 * and deactivates all others, so NONE hides every entry unless one is tagged NONE.
 */
using UnityEngine;

public class EnvironmentEffects : MonoBehaviour {

    public enum EffectName {
        NONE,
        RAIN,
        RAIN_STORM,
        SNOW,
        SNOW_STORM,
        AMBER,

        AURA,

        BUBBLES
    }

    [System.Serializable]
    public class Effect {
        public EnvironmentEffects.EffectName name;
        public GameObject obj;
    }

    [SerializeField]
    public Effect[] effects;

    public void ShowEffect(EffectName name) {

        foreach (Effect fx in effects) {
            if (fx != null && fx.obj != null)
                fx.obj.SetActive(fx.name == name);
        }
    }
}
