/*
 * JsonUtility targets for an assign-design reply: a response code and a list of design-id results.
 */
using System.Collections.Generic;
using UnityEngine;
namespace AssignDesign
{
    [System.Serializable]
    public class Result
    {
        public string _design_id;
    }
    [System.Serializable]
    public class RootObject
    {
        public string responseCode;
        public List<Result> result;
    }
}
