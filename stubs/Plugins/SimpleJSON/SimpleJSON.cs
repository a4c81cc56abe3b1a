// Stand-in of SimpleJSON (Unify wiki): the members src/ calls, written from those callers, handed on to System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	// A JSON value. Indexing an object by key gives the child, or — for a
	// key that is not there — an empty node that equals null, converts to a null
	// string and has Value "". Value is a string's text or a number's or boolean's JSON text.
	public class JSONNode
	{
		internal readonly JsonNode m_Node;
		internal readonly bool m_Missing;

		internal JSONNode(JsonNode node, bool missing)
		{
			m_Node = node;
			m_Missing = missing;
		}

		internal static JSONNode Wrap(JsonNode node)
		{
			if (node is JsonObject) return new JSONObject((JsonObject)node);
			if (node is JsonArray) return new JSONArray((JsonArray)node);
			return new JSONNode(node, false);
		}

		internal static readonly JSONNode s_Missing = new JSONNode(null, true);

		public virtual JSONNode this[string key]
		{
			get
			{
				JsonObject o = m_Node as JsonObject;
				JsonNode child;
				if (o != null && key != null && o.TryGetPropertyValue(key, out child))
					return Wrap(child);
				return s_Missing;
			}
		}

		public virtual string Value
		{
			get
			{
				JsonValue v = m_Node as JsonValue;
				if (v == null)
					return "";
				string s;
				if (v.TryGetValue(out s))
					return s;
				return v.ToJsonString();
			}
		}

		// The node as JSON text ("null" for null, "" for a key that is not there).
		public override string ToString()
		{
			if (m_Missing)
				return "";
			return m_Node == null ? "null" : m_Node.ToJsonString();
		}

		public static implicit operator string(JSONNode node)
		{
			if (ReferenceEquals(node, null) || node.m_Missing || node.m_Node == null)
				return null;
			return node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_Missing || a.m_Node == null;
			if (b == null)
				return aNull;
			JSONNode bn = b as JSONNode;
			if (bn != null)
			{
				bool bNull = bn.m_Missing || bn.m_Node == null;
				if (aNull || bNull) return aNull && bNull;
				return JsonNode.DeepEquals(a.m_Node, bn.m_Node);
			}
			string bs = b as string;
			if (bs != null)
				return !aNull && a.Value == bs;
			return false;
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return m_Node == null ? 0 : ToString().GetHashCode(); }
	}

	public class JSONObject : JSONNode
	{
		internal JSONObject(JsonObject o) : base(o, false) { }
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JsonArray a) : base(a, false) { }
	}

	public static class JSON
	{
		// Parses JSON text. Text that is not JSON gives the empty node (it equals null, and any key
		// of it is empty too), so that LoginScript's N["responseCode"] reads null, not a crash.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return JSONNode.s_Missing;
			try
			{
				JsonNode node = JsonNode.Parse(aJSON, null, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
				return JSONNode.Wrap(node);
			}
			catch (JsonException)
			{
				return JSONNode.s_Missing;
			}
		}
	}
}
