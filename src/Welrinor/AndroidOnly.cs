/*
 * Empty component; attaching it adds no behaviour of its own.
 */
using UnityEngine;

namespace Welrinor
{
    public class AndroidOnly : MonoBehaviour
    {
    }
}
