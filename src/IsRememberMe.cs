/*
 * Asset holding one flag; at logout, a false value also deletes the stored client details.
 */
using UnityEngine;

[CreateAssetMenu]
public class IsRememberMe : ScriptableObject
{
    public bool IsrememberMe;
}
