/*
 * Declares an empty component with no fields or methods of its own.
 */
using UnityEngine;

namespace Core
{
    public class Util : MonoBehaviour
    {
    }
}
