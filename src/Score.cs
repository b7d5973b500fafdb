/*
 * Holds the score integer that the example and tests read back.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public int score;
}
