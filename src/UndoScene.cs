/*
 * Keeps a static undo stack and a static redo stack of EventDetails shared by every caller, plus a
 * plain list of operation names used for logging. RecordEvent builds an EventDetails and pushes it
 * onto one of the stacks. PerformLastUndoOperation and PerformLastRedoOperation pop the newest
 * entry and call its PerformOperation with true or false. The shown code never moves an entry from
 * one stack to the other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UndoScene : MonoBehaviour
{
    /// <summary>
    /// Only AddOperation and PrintOperationListInReverse use this list, and ClearUndoRedoList
    /// leaves it untouched.
    /// </summary>
    static List<string> operationsPerformed = new List<string>();
    /// <summary>
    /// Both linked lists act as stacks: AddLast pushes, while Last followed by RemoveLast pops.
    /// </summary>
    static LinkedList<EventDetails> undoOperationslist = new LinkedList<EventDetails>();
    static LinkedList<EventDetails> redoOperationslist = new LinkedList<EventDetails>();

    public static UndoScene myScript;
    // Start is called before the first frame update
    void Start()
    {
        // myScript holds the instance that ran Start most recently and stays null until one does.
        myScript = this;
    }

    public static void ClearUndoRedoList()
    {
        undoOperationslist.Clear();
        redoOperationslist.Clear();
    }

    public static void AddOperation(string currentOperation)
    {
        operationsPerformed.Add(currentOperation);
    }

    public void PrintOperationListInReverse()
    {
        string results = string.Empty;
        for (int i = operationsPerformed.Count - 1; i >= 0; i--)
        {
            results = results + operationsPerformed[i] + "\n\r";
        }
        ConfigStatics.PrintIt("operationsPerformed List: \n\r" + results);
    }

    /// <summary>
    /// Walks the selected live list and builds one line per entry from the name field that matches
    /// its objectType. Entries with a null object or an unlisted type add nothing, and an exception
    /// from any cast silently stops the walk.
    /// </summary>
    public static void PrintUndoList(bool isUndo = true)
    {
        
        string results = string.Empty;
        LinkedList<EventDetails> tmpListToCheck = new LinkedList<EventDetails>();
        if (isUndo)
        {
            tmpListToCheck = undoOperationslist;
        }
        else
        {
            tmpListToCheck = redoOperationslist;
        }
        try
        {
            foreach (var item in tmpListToCheck)
            {
                if (item.currentObj == null)
                {
                    continue;
                }
                if (item.objectType == typeof(Wall))
                {
                    results = results + ((Wall)item.currentObj).WallName + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
                else if (item.objectType == typeof(weltaNor.Product))
                {
                    results = results + ((GameObject)item.currentObj).name + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
                else if (item.objectType == typeof(WallOpening))
                {
                    results = results + ((WallOpening)item.currentObj).name + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
                else if (item.objectType == typeof(WallOpeningEnd))
                {
                    results = results + ((WallOpeningEnd)item.currentObj).name + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
                else if (item.objectType == typeof(Pillar))
                {
                    results = results + ((Pillar)item.currentObj).name + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
                else if (item.objectType == typeof(Room))
                {
                    results = results + ((Room)item.currentObj).room_name + " ,,, operation : "
                    + item.undoEventName + "\n\r";
                }
            }
        }
        catch (Exception)
        {

        }
    }

    public static void AddUndoOperationDetails(EventDetails newDetails)
    {
        undoOperationslist.AddLast(newDetails);
    }

    public static void AddRedoOperationDetails(EventDetails newDetails)
    {
        redoOperationslist.AddLast(newDetails);
    }

    /// <summary>
    /// Instance wrappers around the static undo and redo calls.
    /// </summary>
    public void PerformLastUndoOperationFromButton()
    {
        PerformLastUndoOperation();
    }

    public void PerformLastRedoOperationFromButton()
    {
        PerformLastRedoOperation();
    }

    public static void PerformLastUndoOperation()
    {
        if (undoOperationslist.Count > 0)
        {
            // The entry is removed before PerformOperation runs, so anything that call records
            // lands after the remaining entries.
            EventDetails details = undoOperationslist.Last.Value;
            undoOperationslist.RemoveLast();
            details.PerformOperation(true);
        }
    }

    public static void PerformLastRedoOperation()
    {
        if (redoOperationslist.Count > 0)
        {
            EventDetails details = redoOperationslist.Last.Value;
            redoOperationslist.RemoveLast();
            details.PerformOperation(false);
        }
    }

    /// <summary>
    /// Drops the newest undo entry without running it. Unlike the guarded pops above, LinkedList
    /// throws InvalidOperationException here if the list is empty.
    /// </summary>
    public static void RemoveLastOperation()
    {
        undoOperationslist.RemoveLast();
    }

    public static void SkipToPreviousOperation(bool isUndo = true)
    {
        if (isUndo)
        {
            PerformLastUndoOperation();
        }
        else
        {
            PerformLastRedoOperation();

        }

    }

    /// <summary>
    /// isUndoEvent picks the stack: true pushes onto the undo list and false onto the redo list.
    /// </summary>
    public static void RecordEvent(string toolName, string undoEventName,
        Type currentObjectType, System.Object currentObject, ExtraInfo extraInfo, bool isUndoEvent)
    {
        EventDetails newDetails = new EventDetails();
        newDetails.toolName = toolName;
        newDetails.objectType = currentObjectType;
        newDetails.currentObj = currentObject;
        newDetails.undoEventName = undoEventName;
        newDetails.extraInfo = extraInfo;

        if (isUndoEvent)
        {
            UndoScene.AddUndoOperationDetails(newDetails);
        }
        else
        {
            UndoScene.AddRedoOperationDetails(newDetails);

        }
    }




}
