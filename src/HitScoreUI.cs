/*
 * Attaches to a GameObject but its Start and Update hooks are empty.
 */
using UnityEngine;

public class HitScoreUI : MonoBehaviour
{

	private void Start()
	{

	}

	private void Update()
	{

	}
}
