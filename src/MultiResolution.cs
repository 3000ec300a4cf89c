/*
 * Once at start, stretches the x scale by the ratio of the screen width to a 480:800 layout at the
 * same height; e.g. 1200x1600 gives base 960 and factor 1.25.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour
{
    static float BASE_WIDTH = 480;
    static float BASE_HEIGHT = 800;
    private Transform m_tranform;
    private float baseWidth;
    private float percentScale;

    private void Start()
    {
        m_tranform = this.transform;
        baseWidth = BASE_WIDTH / BASE_HEIGHT * Screen.height;
        percentScale = Screen.width / baseWidth;
        m_tranform.localScale = new Vector3(m_tranform.localScale.x * percentScale,
            m_tranform.localScale.y, m_tranform.localScale.z);
    }
}
