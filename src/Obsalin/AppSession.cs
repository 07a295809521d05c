/*
 * Holds the mutable state for a single run as plain properties, each one a direct get/set over a
 * private field with no checks, events or locking. The constructor gives every field a starting
 * value, so a new session has empty lists, zero counters, Page and ScrollKe at 1, and a UTC
 * timestamp. SetData swaps in whole result and log lists at once and stamps LastUpdate. Every
 * other change goes through the individual setters, so callers decide the order of updates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Obsalin;

public class AppSession
{
    /// <summary>
    /// DebuggerBrowsable Never hides each backing field in the debugger's variable windows, so only
    /// the matching public property shows when inspecting a session.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _code;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _lastProcess;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _searchKeyword;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _category;

    /// <summary>
    /// The setter stores the value as given; zero or negative limits are not rejected here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _targetLimit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isDebug;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isLoadImage;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _page;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _scrollKe;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isProcessing;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isStopScroll;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AppSettings _cfg;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<LeadTarget> _targets;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Lead> _results;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Log> _logs;

    /// <summary>
    /// ListIds and ListIdsStr are separate lists, and nothing here keeps them in step or removes
    /// duplicates.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> _listIds;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> _listIdsStr;

    /// <summary>
    /// The three counters change only through their setters, so an increment is a caller's read
    /// then write and is not atomic.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _jmlInsert;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _jmlUpdate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _jmlIgnored;

    /// <summary>
    /// The constructor and SetData both set this from DateTime.UtcNow, so it normally holds UTC
    /// rather than local time, though the setter accepts any DateTime.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _lastUpdate;

    public string Code
    {
        get
        {
            return _code;
        }
        set
        {
            _code = value;
        }
    }

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    public string LastProcess
    {
        get
        {
            return _lastProcess;
        }
        set
        {
            _lastProcess = value;
        }
    }

    public string SearchKeyword
    {
        get
        {
            return _searchKeyword;
        }
        set
        {
            _searchKeyword = value;
        }
    }

    public string Category
    {
        get
        {
            return _category;
        }
        set
        {
            _category = value;
        }
    }

    public int TargetLimit
    {
        get
        {
            return _targetLimit;
        }
        set
        {
            _targetLimit = value;
        }
    }

    public bool IsDebug
    {
        get
        {
            return _isDebug;
        }
        set
        {
            _isDebug = value;
        }
    }

    public bool IsLoadImage
    {
        get
        {
            return _isLoadImage;
        }
        set
        {
            _isLoadImage = value;
        }
    }

    public int Page
    {
        get
        {
            return _page;
        }
        set
        {
            _page = value;
        }
    }

    public int ScrollKe
    {
        get
        {
            return _scrollKe;
        }
        set
        {
            _scrollKe = value;
        }
    }

    public bool IsProcessing
    {
        get
        {
            return _isProcessing;
        }
        set
        {
            _isProcessing = value;
        }
    }

    public bool IsStopScroll
    {
        get
        {
            return _isStopScroll;
        }
        set
        {
            _isStopScroll = value;
        }
    }

    public AppSettings Cfg
    {
        get
        {
            return _cfg;
        }
        set
        {
            _cfg = value;
        }
    }

    /// <summary>
    /// The list setters replace the whole reference; assigning null is accepted, and later reads
    /// then return null.
    /// </summary>
    public List<LeadTarget> Targets
    {
        get
        {
            return _targets;
        }
        set
        {
            _targets = value;
        }
    }

    public List<Lead> Results
    {
        get
        {
            return _results;
        }
        set
        {
            _results = value;
        }
    }

    public List<Log> Logs
    {
        get
        {
            return _logs;
        }
        set
        {
            _logs = value;
        }
    }

    public List<string> ListIds
    {
        get
        {
            return _listIds;
        }
        set
        {
            _listIds = value;
        }
    }

    public List<string> ListIdsStr
    {
        get
        {
            return _listIdsStr;
        }
        set
        {
            _listIdsStr = value;
        }
    }

    public int JmlInsert
    {
        get
        {
            return _jmlInsert;
        }
        set
        {
            _jmlInsert = value;
        }
    }

    public int JmlUpdate
    {
        get
        {
            return _jmlUpdate;
        }
        set
        {
            _jmlUpdate = value;
        }
    }

    public int JmlIgnored
    {
        get
        {
            return _jmlIgnored;
        }
        set
        {
            _jmlIgnored = value;
        }
    }

    public DateTime LastUpdate
    {
        get
        {
            return _lastUpdate;
        }
        set
        {
            _lastUpdate = value;
        }
    }

    /// <summary>
    /// Accepts code, name and cfg without null checks. All other state gets fixed defaults, so two
    /// sessions built with the same arguments start the same except for LastUpdate.
    /// </summary>
    public AppSession(string code, string name, AppSettings cfg)
    {
        Code = code;
        Name = name;
        LastProcess = "";
        SearchKeyword = "";
        Category = "";
        // A fresh session aims for 10 targets until a caller sets TargetLimit.
        TargetLimit = 10;
        IsDebug = false;
        IsLoadImage = false;
        // Paging and ScrollKe both count from 1, not 0.
        Page = 1;
        ScrollKe = 1;
        IsProcessing = false;
        IsStopScroll = false;
        Cfg = cfg;
        // Lists created here are new per session, so at construction no two sessions share a
        // Targets or Results list.
        Targets = new List<LeadTarget>();
        Results = new List<Lead>();
        Logs = new List<Log>();
        ListIds = new List<string>();
        ListIdsStr = new List<string>();
        JmlInsert = 0;
        JmlUpdate = 0;
        JmlIgnored = 0;
        LastUpdate = DateTime.UtcNow;
    }

    /// <summary>
    /// Stores the caller's list objects themselves rather than copies, so later changes the caller
    /// makes to results or logs also show in the session; the earlier lists are dropped, and null
    /// is stored as null.
    /// </summary>
    public void SetData(List<Lead> results, List<Log> logs)
    {
        Results = results;
        Logs = logs;
        // Stamped after both lists are in place, marking when the data last changed through
        // SetData.
        LastUpdate = DateTime.UtcNow;
    }
}
