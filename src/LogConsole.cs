/*
 * Subscribes to Unity's log callback for as long as the component lives and files each logged line
 * into one of three public lists by its type. Each line is kept with its stack trace. pInstance
 * points at the component that woke last, and pNumExceptions reads that component's exception
 * count, or zero before any component has woken.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every line the game logs, sorted for the log viewer's three tabs: exceptions (with errors and
/// asserts), warnings and general lines.
/// </summary>
public class LogConsole : MonoBehaviour
{
    public class Log
    {
        public string condition;
        public string stack;
        public LogType type;
    }

    public static LogConsole pInstance { get; private set; }

    public List<Log> _Exceptions = new List<Log>();
    public List<Log> _Warnings = new List<Log>();
    public List<Log> _General = new List<Log>();

    public static int pNumExceptions
    {
        get
        {
            return pInstance != null ? pInstance._Exceptions.Count : 0;
        }
    }

    void Awake()
    {
        pInstance = this;
        // Awake sets pInstance, so where two components exist the later one wins, yet both stay
        // subscribed and both keep every line.
        Application.logMessageReceived += HandleLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string inCondition, string inStack, LogType inType)
    {
        Log log = new Log { condition = inCondition, stack = inStack, type = inType };
        // Only Warning and Log get their own lists. Error, Assert and Exception all reach the
        // final else, so the exceptions list holds every other type.
        if (inType == LogType.Warning)
        {
            _Warnings.Add(log);
        }
        else if (inType == LogType.Log)
        {
            _General.Add(log);
        }
        else
        {
            _Exceptions.Add(log);
        }
    }
}
