// Stand-in of the Dobro.Text.RegularExpressions e-mail check: the members src/ calls, written from those callers.
using System.Text.RegularExpressions;

namespace Dobro.Text.RegularExpressions
{
	public static class TestEmail
	{
		// local@domain: a local part of letters, digits and !#$%&'*+/=?^_`{|}~- in dot-separated
		// runs, and a domain of dot-separated labels (letters, digits, inner hyphens) ending in a
		// label of at least two letters.
		static readonly Regex s_Email = new Regex(
			@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$",
			RegexOptions.CultureInvariant);

		public static bool IsEmail(string email)
		{
			if (string.IsNullOrEmpty(email) || email.Length > 254)
				return false;
			return s_Email.IsMatch(email);
		}
	}
}
