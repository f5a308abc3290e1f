/*
 * Declares an empty Unity component with no fields, methods or behavior of its own.
 */
using UnityEngine;

public class UpgradeButtonsRoot : MonoBehaviour
{
}
