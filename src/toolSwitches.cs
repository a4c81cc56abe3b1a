/*
 * Holds four methods that each print one fixed number.
 */
using UnityEngine;

public class toolSwitches : MonoBehaviour {

	void DEbug1()
	{
		print (1);
	}

	void DEbug2()
	{
		print (2);
	}

	void DEbug3()
	{
		print (3);
	}

	void DEbug4()
	{
		print (4);
	}
}
