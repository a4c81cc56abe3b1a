/*
 * Static mode index and base URL list; mode 0 selects the first entry.
 */
using UnityEngine;
public abstract class welcome
{
	public static int mode = 0;
	
	public static string[] links = new[]{ "http://localhost/xml/" , "http://flash.studio.example/mockup/planner/" };

	
}
