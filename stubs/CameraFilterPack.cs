// Stand-in for the outside camera filter image effects that GameController toggles. Only
// `enabled` is used and a renderer is not rebuilt, so each is a plain MonoBehaviour.
using UnityEngine;

public class CameraFilterPack_Color_GrayScale : MonoBehaviour { }

public class CameraFilterPack_TV_Chromatical : MonoBehaviour { }

public class CameraFilterPack_Color_Chromatic_Aberration : MonoBehaviour { }

public class CameraFilterPack_Distortion_Dream : MonoBehaviour { }

public class CameraFilterPack_FX_Drunk : MonoBehaviour { }
