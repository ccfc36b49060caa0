// Stand-in for the Standard Assets image effect BloomAndLensFlares: a MonoBehaviour that draws nothing.
public class BloomAndLensFlares : UnityEngine.MonoBehaviour {
}
