using UnityEngine;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

/// <summary>
/// Empty component.
/// </summary>
public class ScreenShootMaker : MonoBehaviour
{
}
