// Stand-in for MegaFiers, the mesh morph package: morph channels that keep their percentages.
using UnityEngine;

public class MegaMorph : MonoBehaviour
{
    public float[] percents = new float[8];

    public int NumChannels() { return percents.Length; }
    public void SetPercent(int channel, float percent) { percents[channel] = percent; }
}

public class MegaMorphAnim : MonoBehaviour { }

public class MegaModifiers : MonoBehaviour { }

public class MegaBox3 { }
