/*
 * Abstract MonoBehaviour base that adds only an empty protected constructor.
 */
using UnityEngine;

public abstract class SuperBehaviour : MonoBehaviour
{
	protected SuperBehaviour()
	{
	}
}
