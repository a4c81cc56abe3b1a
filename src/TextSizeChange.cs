using System;
using UnityEngine;

/// <summary>
/// Wraps TextMesh text by character count or by rendered width, and can justify it.
/// </summary>
public class TextSizeChange : MonoBehaviour {

	TextMesh textObject;
	string[] words;
	int charCount;
	public int maxLineChars = 30;
	public float max_CharInline = 20f;
	// Use this for initialization
	void Start () {
		textObject = GetComponent<TextMesh>();	
		updateText();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void updateText()
	{
		if (textObject != null) {
			FormatString (textObject.text);
		}
	}

	/// <summary>
	/// Greedy wrap at maxLineChars. After a break the count restarts at 0 rather than at the new
	/// word's length, so wrapped lines can run one word longer. Each new line starts with a space.
	/// </summary>
	public void FormatString(string text)
	{
		int line_char_count = 0;
		// Splits on single spaces only, so repeated spaces give empty words.
		string[] words = text.Split(" "[0]); // Split the text into words
		string result = string.Empty;
		for (int i = 0; i < words.Length; i++) {
			string word = words[i].Trim();

			if(i == 0)
			{
				result = words[0];
				textObject.text = result;
				line_char_count += word.Length;
			}
			if(i > 0)
			{
				line_char_count += word.Length + 1; // Add up to current length
				if(line_char_count <= maxLineChars)
				{
					result = result + " " + word;
				}
				else
				{
					line_char_count = 0;
					result = result + "\n " + word;
				}
				textObject.text = result;
			}
		}
	}
	
	/// <summary>
	/// Wraps like FormatString but stops after no_of_lines lines; the words that would start the
	/// next line are dropped.
	/// </summary>
	public void ShowTextForLines(int no_of_lines)
	{
		if (textObject == null) {
			return;
		}
		string text = textObject.text;
		int line_char_count = 0;
		string[] words = text.Split(" "[0]); // Split the text into words
		string result = string.Empty;
        int lineCount = 0;
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i].Trim();

            if (i == 0)
            {
                result = words[0];
                textObject.text = result;
                line_char_count += word.Length;
            }
            if (i > 0)
            {
                line_char_count += word.Length + 1; // Add up to current length
                if (line_char_count <= maxLineChars)
                {
                    result += " " + word;
                }
                else
                {
                    line_char_count = 0;
                    lineCount++;
                    if (lineCount < no_of_lines)
                    {
                        result += "\n " + word;
                    }
                }
                textObject.text = result;
                if (lineCount == no_of_lines)
                {
                    break;
                }
            }
        }
    }

	/// <summary>
	/// A charcnt of 0 means maxLineChars. Line length is measured on resultWithoutSpace, e.g. with
	/// charcnt 10, "abc defg hi" gives "abc defg" then "hi". The break marker is " \n ".
	/// </summary>
	public string WrapString(string text, int charcnt =0) {
		if (charcnt == 0) {
			charcnt = maxLineChars;
		}
		int line_char_count = 0;
		string[] words = text.Split(" "[0]); // Split the text into words
		string result = string.Empty;
		string resultWithoutSpace = string.Empty;

		for (int i = 0; i < words.Length; i++)
		{
			string word = words[i].Trim();
			
			if(i == 0)
			{
				result = words[0];
				line_char_count += words[0].Length;				
				resultWithoutSpace += words[0];
			}
			if(i > 0)
			{
				line_char_count += word.Length + 1; // Add up to current length
				if(resultWithoutSpace.Length + word.Length + 1 <= charcnt)
				{
					result += " " + word;
					resultWithoutSpace += " " + word;
				}
				else
				{
					line_char_count = 0;
					result = result + " \n " + word;
					resultWithoutSpace = word;
				}
			}			
		}
        return result;
	}

	/// <summary>
	/// Pads each line of WrapString2 output to maxLineChars. A one-word line is centred; a line
	/// shorter than half the width is left as is. Otherwise the leftover spaces are spread across
	/// the gaps, with extras given to the leftmost gaps. Example: width 20, "ab cd ef" (8 chars), 2
	/// gaps: (20-8-1)/2 = 5, remainder 1, so gaps of 7 and 6.
	/// </summary>
	public string JustifyAlign(string str_in)
	{
		string final_str = " "; //" " is literal here to make first spaces are not trimmed out. Not very elegant thow
		char space_str = ' ';
		str_in = str_in.Trim ();

		int max_line_chars = maxLineChars;

		if (max_line_chars <= 0) {
			return str_in;
		}
		string res = WrapString2 (str_in);
		string[] words;
		// Splits on " \n ", the exact marker WrapString2 inserts.
		words = res.Split(new string[]{" \n "},StringSplitOptions.RemoveEmptyEntries); // Split the text into words

		string debug_str = string.Empty;

		for (int i = 0; i < words.Length; i++) {
			str_in = words [i];

			debug_str += "str_in : " + str_in + "\n\r";
			string[] wordsl = str_in.Trim().Split(' ');
			int counter = wordsl.Length; //count of words in each str_in for that loop

			debug_str += "words count in str_in : " + counter + "\n\r";
			float temp_val = 0;

			if (counter == 1) {
				temp_val = Mathf.Max(0f, (max_line_chars - wordsl[0].Length)/2.0f);

				string temp_str_lft = new string (space_str, Mathf.FloorToInt(temp_val));
				string temp_str_rgth = new string (space_str, Mathf.CeilToInt(temp_val));

				final_str = final_str + temp_str_lft + wordsl [0] + temp_str_rgth + " \n\r ";
			} else if (str_in.Trim().Length < Mathf.FloorToInt(max_line_chars*0.5f)) {
				final_str = final_str + str_in.Trim (' ') + " \n\r ";
			} else {
				// Length of the line including the single spaces between its words.
				int word_lenth = str_in.Trim().Length;
				int spaces_to_add;//total : length of the line after adding empty spaces acc to this formula
				int remainder;
				debug_str += "total words length for str_in : " + word_lenth + "\n\r";
				counter--;

				//counter here to ignore last word
				spaces_to_add = Mathf.FloorToInt ((max_line_chars - word_lenth - 1) / counter);

				debug_str += "total spaces : " + spaces_to_add + "\n\r";

				remainder = max_line_chars - word_lenth - 1 - (counter * spaces_to_add);
				debug_str += "remaining spaces : " + remainder + "\n\r";
				string last_word = wordsl [wordsl.Length - 1];

				//Looping through all the words present in Line "max_num_char_line"
				int counterr = 0;
				foreach (string word in wordsl)
				{
					// Add all the words to each other and append the spaces accordingly though logic
					//Only logic : divide total no of extra spaces and add one extra to each word in frnt if there is remainder
					if (counterr != wordsl.Length - 1) {
						int spaceAdd = spaces_to_add + 1;
						debug_str += "Before Change : spaces_to_add : " + spaceAdd + ", remainder : " + remainder + "\n\r";
						if ((remainder) > 0) {
							spaceAdd++; //first increment
							remainder--; //then decrement
						}
						debug_str += "After Change: spaces_to_add : " + spaceAdd + ", remainder : " + remainder + "\n\r";

						string add_string_in_frnt_word = new string (space_str, spaceAdd);
						debug_str += "spaceAdd (' ') : " + add_string_in_frnt_word.Length;

						final_str = final_str + word.Trim (' ') + add_string_in_frnt_word;

						debug_str += "word + spaceAdd (' ') : " + word + add_string_in_frnt_word.Length + " ~eol" + "\n\r" + "\n\r";
						counterr++;
					}
				}
				debug_str += "Last word : " + last_word + " \n\r ";
				final_str = final_str + last_word.Trim (' ') + " \n\r ";
				debug_str += "------------ Till this line : " +final_str;
			}
		}

		return final_str;
	}

	/// <summary>
	/// Breaks lines by rendered width against max_CharInline, so it overwrites textObject.text as
	/// it measures. A line that goes too wide keeps its word and moves it to a new line.
	/// </summary>
	string WrapString2(string text)
    {
		textObject = GetComponent<TextMesh>();
        
		
        string[] words = text.Split(" "[0]); // Split the text into words
		string result = string.Empty;
		float bounds_x = 0;
		for (int i = 0; i < words.Length; i++)
		{
			string word = words[i].Trim();
			
			if(i == 0)
			{
				result = words[0];
				textObject.text = result;
			}
			if (i > 0)
			{
				result = result + " " + word;
				textObject.text = result;
				bounds_x = textObject.GetComponent<Renderer>().bounds.size.x;
				if(bounds_x > max_CharInline)
				{
					result = result.Substring(0,result.Length-word.Length);
					result = result + " \n " + word;
					textObject.text = result;
				}
			}
		}
        return result;
    }
}
