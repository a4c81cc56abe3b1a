/*
 * Holds a supplier link delivered by SendMessage to setWebsite, and opens it in a new browser
 * window through JavaScript when load_link runs on click.
 */
using UnityEngine;

public class website : MonoBehaviour {
	public string website_name;

	void setWebsite(string web) {
		website_name = web;
	}
	void load_link(){
		// Escapes backslashes and single quotes and drops line breaks, so the link stays inside
		// the quoted JavaScript string literal.
		string safe_name = (website_name ?? "").Replace("\\","\\\\").Replace("'","\\'").Replace("\r","").Replace("\n","");
		Application.ExternalEval("window.open('"+safe_name+"','_blank')");
	}
}
