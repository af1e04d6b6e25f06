/*
 * Empty MonoBehaviour, bound as an injectable instance by CoroutinePortInstaller.
 */
using UnityEngine;
using Zenject;

public class CoroutinePort : MonoBehaviour
{
}
