/*
 * Keeps one shared history of transform edits in a static list, with a static cursor, holder, that
 * marks the last applied entry, so every instance of the component sees the same history.
 * Undo_Redo_Inspector records an edit after it has happened, first cutting off any entries past
 * the cursor so that a new edit discards what could still be redone. Redo_Undo_Button("Undo")
 * restores the entry's prev_value and steps the cursor back. Redo_Undo_Button("Redo") steps
 * forward and reapplies current_value. The action string picks position, Euler rotation, local
 * scale, or, for "Delete", whether the object is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Undo_Redo_Recorder : MonoBehaviour
{
    /// <summary>
    /// Index of the last applied entry; -1 means nothing is applied. It ranges from -1 to
    /// instance.Count, where Count is reached only after a Redo with nothing left to redo.
    /// </summary>
    public static int holder = -1;

    public struct ValHold
    {
        public Transform main_Object;
        public Vector3 prev_value;
        public Vector3 current_value;
        public string action_performed;

    }


    public static List<ValHold> instance = new List<ValHold>();

    public void Undo_Redo_Inspector(Transform current_Object, Vector3 initial_Vector, Vector3 current_Vector, string action)
    {
        // Checker must run before the increment, because it treats holder + 1 as the first index
        // to drop. With Count 5 and holder 2, entries 4 and 3 are removed, holder becomes 3, and
        // the new entry lands at index 3.
        Checker();
        holder++;

        ValHold tmp = new ValHold();
        tmp.main_Object = current_Object;
        tmp.prev_value = initial_Vector;
        tmp.current_value = current_Vector;
        tmp.action_performed = action;

        instance.Add(tmp);
    }

    public void Redo_Undo_Button(string action)
    {
        switch (action)
        {
            case "Undo":
                // After a Redo past the end, holder equals Count. Pulling it back makes this Undo
                // revert the last entry. With Count 3: Redo moves holder to 3 and applies nothing,
                // then Undo moves it to 2 and reverts entry 2.
                if (holder >= instance.Count)
                    holder--;
                if (holder >= 0 && holder < instance.Count)
                {
                    if (instance[holder].action_performed == "Position")
                    {
                        Transform tmp = instance[holder].main_Object;
                        tmp.transform.position = instance[holder].prev_value;
                    }
                    else if (instance[holder].action_performed == "Rotation")
                    {
                        Transform tmp = instance[holder].main_Object;
                        tmp.transform.eulerAngles = instance[holder].prev_value;
                    }
                    else if (instance[holder].action_performed == "Scale")
                    {
                        Transform tmp = instance[holder].main_Object;
                        tmp.transform.localScale = instance[holder].prev_value;
                    }
                    else if (instance[holder].action_performed == "Delete")
                    {
                        Transform tmp = instance[holder].main_Object;
                        tmp.gameObject.SetActive(true);
                    }
                    // Once holder reaches -1, further Undo calls fail the range check and do
                    // nothing.
                    holder--;

                    Debug.Log(holder + " list count= " + instance.Count);
                }
                break;
            case "Redo":
                // The cursor is advanced before anything is applied, so Redo replays the entry
                // after the last applied one. From holder -1 it applies entry 0.
                if (holder < instance.Count && holder >= -1)
                {
                    holder++;
                    Debug.Log(holder + " list count= " + instance.Count);

                    // When the cursor has just moved past the last entry, nothing is applied, but
                    // holder stays at Count.
                    if (holder < instance.Count)
                    {
                        if (instance[holder].action_performed == "Position")
                        {
                            Transform tmp = instance[holder].main_Object;
                            tmp.transform.position = instance[holder].current_value;
                        }
                        else if (instance[holder].action_performed == "Rotation")
                        {
                            Transform tmp = instance[holder].main_Object;
                            tmp.transform.eulerAngles = instance[holder].current_value;
                        }
                        else if (instance[holder].action_performed == "Scale")
                        {
                            Transform tmp = instance[holder].main_Object;
                            tmp.transform.localScale = instance[holder].current_value;

                        }
                        else if (instance[holder].action_performed == "Delete")
                        {
                            Transform tmp = instance[holder].main_Object;
                            tmp.gameObject.SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    void Checker()
    {
        int temp = holder + 1;
        if (temp < instance.Count)
        {
            // Removes from the end backwards, so the indices still to be removed stay valid as the
            // list shrinks.
            for (int j = instance.Count - 1; j >= temp; j--)
            {
                instance.RemoveAt(j);
            }
        }
    }

}
