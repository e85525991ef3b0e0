// Stand-in for NavMeshSourceTag from Unity's navigation samples (not its code): it marks an object whose
// mesh goes into the runtime NavMesh; the stand-in engine builds no NavMesh, so it holds nothing.
using UnityEngine;

public class NavMeshSourceTag : MonoBehaviour
{
}
