/*
 * A component with no members or behaviour of its own.
 */
namespace Welrinor
{
    using UnityEngine;

    public class NonIosOnly : MonoBehaviour
    {
    }
}
