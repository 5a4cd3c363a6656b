/*
 * Connects .NET event handlers to the COM connection point of the object given to the constructor,
 * which is kept as an IConnectionPointContainer. An add accessor that finds no connection point
 * held calls Init, which looks up one connection point by interface id and creates a helper list.
 * Each add then creates its own sink helper, advises it on that shared connection point, stores
 * the cookie and the handler in the helper's field for that event, and appends it to a single list
 * shared by all events. Each remove finds the first helper whose field for that event equals the
 * handler, unadvises its cookie, and, if it was the only entry, releases the connection point and
 * drops the list so the next add starts over. All accessors serialize on a lock on the instance.
 */
namespace MapXLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;

    [ComVisible(false)]
    internal sealed partial class CMapXEvents_EventProvider : MapXLib.CMapXEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor and not reassigned anywhere in this class; Init asks it for the
        /// connection point each time an add runs while no connection point is held, so a null here
        /// only shows up as a NullReferenceException on the first add, not at construction.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the sink helpers of every event kind in attach order; null before the first add
        /// and again after the last helper is removed. Its Count is what the remove accessors test
        /// to decide when the connection point can be released, so it counts helpers of all events,
        /// not only those of the event being removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection is held; each add tests it to decide whether Init must run, and
        /// the remove that takes out the only remaining helper releases the COM reference and
        /// resets it to null. While it is non-null, each listed helper owns one advise cookie
        /// issued by it.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs only under the instance lock, from an add accessor that found m_ConnectionPoint
        /// null. It fetches the connection point from the container and then starts a new, empty
        /// helper list. If FindConnectionPoint throws, m_ConnectionPoint is not assigned, so the
        /// failing add stops before Advise and the next add calls Init again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint temp_connpt;
            // tmp_guid is a variable rather than an inline value because FindConnectionPoint takes
            // the interface id by ref.
            Guid tmp_guid;

            // Query for this interface: "{9D6ED198-5910-11D2-98A6-00A0C9742CCA}"
            tmp_guid = new Guid(new byte[] {0x98,0xD1,0x6E,0x9D,0x10,0x59,0xD2,0x11,0x98,0xA6,0x00,0xA0,0xC9,0x74,0x2C,0xCA});
            // The Guid built above from a 16-byte array selects which outgoing interface's
            // connection point is requested. The ComTypes declaration of this method returns no
            // HRESULT, so a container that has no connection point for that id makes interop raise
            // an exception here, and nothing below this call runs.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out temp_connpt);
            // The field is assigned only after a successful lookup, which is what lets the null
            // test in every add accessor serve as the "not yet connected" check.
            this.m_ConnectionPoint = (IConnectionPoint)temp_connpt;

            // create ArrayList
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each handler gets its own helper and its own advise: attaching the same Click handler
        /// twice creates two helpers with two cookies, and each remove of that handler takes out
        /// only one of them, so two removes are needed to detach it fully.
        /// </summary>
        public event MapXLib.CMapXEvents_ClickEventHandler Click
        {
            // The order matters: ensure the connection point exists, advise a new helper, record
            // cookie and handler, then list it. If Advise throws, the helper never reaches the
            // list, so every listed helper owns a cookie that remove can hand back.
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                // Every accessor of every event here locks the same object, so two adds cannot
                // both see a null connection point and run Init twice, and a remove cannot release
                // the connection point while an add is advising on it.
                lock(this)
                {
                    // The lookup happens on the first add, and again on the first add after the
                    // last remove has torn the connection down; otherwise the existing connection
                    // point is reused.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    // The cookie identifies this helper's advise on the connection point; remove
                    // hands it back to Unadvise, so it is recorded before the helper becomes
                    // reachable through the list.
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // This accessor fills only the Click field of the helper, and each event's
                    // remove tests only its own field, which is how a Click remove finds Click
                    // helpers among those of other events in the shared list.
                    tmp_SinkHelper.m_ClickDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            // Removing a handler that was never attached, or removing while no helper is listed,
            // leaves all state as it was and raises nothing. Example: list [A for Click h1, B for
            // MouseMove h2]; removing h1 matches A at index 0 with a count of 2, so A is unadvised
            // and dropped while the connection point stays open for B.
            remove
            {
                lock(this)
                {
                    // A null list means nothing is connected, either because no add has run yet or
                    // because the last helper has already been removed.
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        // The count is read once before the loop; it stays a valid bound only
                        // because the loop leaves with break right after its single RemoveAt,
                        // before any index of the shortened list is read.
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        // The scan runs from the front, so with duplicate handlers the earliest
                        // attached match is the one removed.
                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            // The cast expects a sink helper; an entry of any other type would
                            // throw InvalidCastException here, inside the lock.
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Delegate.Equals compares target object and method (and for a
                            // multicast delegate the whole invocation list), so a handler built
                            // again from the same method on the same object matches the one stored
                            // at add time; the null test passes over helpers created for other
                            // events.
                            if (tmp_SinkHelper.m_ClickDelegate != null &&
                                tmp_SinkHelper.m_ClickDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                // The cookie saved at add time ends exactly this helper's advise;
                                // helpers advised on the same connection point for other handlers
                                // keep their connections.
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // A count of 1, read before RemoveAt, means this helper was
                                    // the only entry for any event. Nulling the field right after
                                    // ReleaseComObject keeps the released wrapper from being
                                    // called again and makes the next add of any event run Init,
                                    // which also builds a new list.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                // Leaving after the first match is what limits one remove to one
                                // helper and keeps the cached count from indexing past a list that
                                // has just shrunk by one.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same one-helper-per-handler scheme, storing into the DblClick field; a DblClick handler
        /// and a Click handler on the same provider are two separate helpers, each with its own
        /// cookie on the one shared connection point.
        /// </summary>
        public event MapXLib.CMapXEvents_DblClickEventHandler DblClick
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Once any event has connected, this test is false and the existing connection
                    // point is reused, whichever event first created it.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    // Each advise yields its own cookie; two DblClick subscriptions give two list
                    // entries whose cookies differ, which is what lets remove end only one of the
                    // two COM connections.
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    tmp_SinkHelper.m_DblClickDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // A helper whose DblClick field is null was created by another event's
                            // add and is skipped.
                            if (tmp_SinkHelper.m_DblClickDelegate != null &&
                                tmp_SinkHelper.m_DblClickDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // After the release the provider holds no connection point
                                    // reference; the container reference from the constructor is
                                    // kept, so a later add can look the connection point up again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match; a second identical DblClick handler
                                // stays attached until another remove.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Error subscriptions count toward the shared "last helper" test: with one Error and one
        /// Click handler attached, removing the Error handler sees a count of 2, so the connection
        /// point stays open for the Click helper.
        /// </summary>
        public event MapXLib.CMapXEvents_ErrorEventHandler Error
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Init is reached only when no connection point is held; with any helper of
                    // any event still listed, this add reuses the existing one.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    // The cookie is saved before the helper is listed, so the list never holds a
                    // helper whose advise cannot be undone.
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    tmp_SinkHelper.m_ErrorDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    // Nothing to search when the list has been dropped; the remove returns
                    // quietly.
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only the Error field is compared; helpers whose Error field is null
                            // are skipped.
                            if (tmp_SinkHelper.m_ErrorDelegate != null &&
                                tmp_SinkHelper.m_ErrorDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Reached only when the list held exactly one helper before
                                    // removal, so releasing here leaves no advise outstanding.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// KeyDown handlers go through the same lazy connect, advise and shared list as every other
        /// event; only the helper field used differs.
        /// </summary>
        public event MapXLib.CMapXEvents_KeyDownEventHandler KeyDown
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // If this lookup throws, the exception leaves the accessor before any helper
                    // is created, and no list entry is added.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    // Stores the advise cookie on the helper; the KeyDown remove finds the helper
                    // by its handler and then passes this cookie to Unadvise.
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    tmp_SinkHelper.m_KeyDownDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // A handler attached twice is found here at its earliest position
                            // first.
                            if (tmp_SinkHelper.m_KeyDownDelegate != null &&
                                tmp_SinkHelper.m_KeyDownDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Nulling both fields returns the provider to its state right
                                    // after construction, with only the container reference kept.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// KeyPress subscriptions share the single list and connection point; each add of a
        /// KeyPress handler costs one Advise call and one list entry.
        /// </summary>
        public event MapXLib.CMapXEvents_KeyPressEventHandler KeyPress
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // The connection point found by an earlier add of any event is reused, so the
                    // lookup happens once per connect cycle, not once per event kind.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Only the KeyPress field is set, which the KeyPress remove tests below.
                    tmp_SinkHelper.m_KeyPressDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // The null test passes over entries created for the other events and
                            // matches only helpers added by this event's add.
                            if (tmp_SinkHelper.m_KeyPressDelegate != null &&
                                tmp_SinkHelper.m_KeyPressDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Example: a single KeyPress handler attached and then removed
                                    // gives a count of 1, so the connection point is released and
                                    // the next add of any event calls Init again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// KeyUp follows the same pattern; its helpers are matched by the KeyUp field alone.
        /// </summary>
        public event MapXLib.CMapXEvents_KeyUpEventHandler KeyUp
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // With the lock held, only one thread can see the null and call Init, so a
                    // single connection point is looked up and shared.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Assigned after Advise succeeds; if Advise throws, the helper is dropped
                    // without being listed.
                    tmp_SinkHelper.m_KeyUpDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        // Bounded by the count read before the loop, which stays valid because the
                        // first match breaks out right after RemoveAt.
                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            if (tmp_SinkHelper.m_KeyUpDelegate != null &&
                                tmp_SinkHelper.m_KeyUpDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                // Ends only this helper's advise; other KeyUp handlers attached
                                // separately keep their own cookies and connections.
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Example: helpers [A for KeyUp, B for KeyDown]; removing A's
                                    // handler sees a count of 2 and skips this release, so B stays
                                    // connected.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MouseMove handlers each get a helper advised on the shared connection point; with three
        /// MouseMove handlers attached there are three advises on it.
        /// </summary>
        public event MapXLib.CMapXEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // If an earlier add already connected, this is skipped.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    // The cookie ties this helper to its own advise; remove passes it to Unadvise,
                    // which leaves the other MouseMove helpers advised.
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    tmp_SinkHelper.m_MouseMoveDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Matches by delegate equality on the MouseMove field only; a
                            // MouseMove handler passed to another event's remove finds nothing
                            // there.
                            if (tmp_SinkHelper.m_MouseMoveDelegate != null &&
                                tmp_SinkHelper.m_MouseMoveDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Reached only when this was the sole entry across all events;
                                    // three MouseMove helpers need three removes before this
                                    // release happens.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                // One removal per call, even if several helpers hold equal
                                // MouseMove handlers.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MouseDown uses the same scheme, writing its handler into the helper's MouseDown field
        /// and sharing the list with all other events.
        /// </summary>
        public event MapXLib.CMapXEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Reuses the connection point whenever any helper of any event is listed.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Set after the cookie; the MouseDown remove compares only this field when
                    // searching.
                    tmp_SinkHelper.m_MouseDownDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    // Without this null check the loop below would dereference a dropped list
                    // after the last helper of any event was removed.
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Example: handlers h1 and h1 again, then h2 attached to MouseDown;
                            // removing h1 matches index 0, leaving [h1, h2] with their cookies
                            // intact.
                            if (tmp_SinkHelper.m_MouseDownDelegate != null &&
                                tmp_SinkHelper.m_MouseDownDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // The field is cleared only together with the release, so a
                                    // non-null field always refers to a wrapper that has not been
                                    // released.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MouseUp handlers are advised one by one; removing them in any order works because each
        /// helper keeps its own cookie.
        /// </summary>
        public event MapXLib.CMapXEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Runs Init only when no connection point is held, e.g. on the first MouseUp
                    // add after every handler of every event was removed.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Only this field is set on the helper, which the MouseUp remove tests.
                    tmp_SinkHelper.m_MouseUpDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            // Entries are read by index within the count taken above; the index
                            // stays within the list because removal happens only once per call.
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            if (tmp_SinkHelper.m_MouseUpDelegate != null &&
                                tmp_SinkHelper.m_MouseUpDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                // Unadvise uses the cookie recorded at add time for this helper,
                                // not any cookie belonging to another MouseUp handler.
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops after one match, so the cached count never goes beyond the
                                // shortened list.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// SelectionChanged subscriptions follow the same lifecycle as all other events: lazy
        /// connect on add, one advise per handler, teardown when the shared list empties.
        /// </summary>
        public event MapXLib.CMapXEvents_SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // No lookup when another event already connected; this add only advises a new
                    // helper.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // The handler goes only into the SelectionChanged field, which the matching
                    // remove compares.
                    tmp_SinkHelper.m_SelectionChangedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Handlers of other events never match here, even when they are the
                            // very same delegate, because only this field is tested.
                            if (tmp_SinkHelper.m_SelectionChangedDelegate != null &&
                                tmp_SinkHelper.m_SelectionChangedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Example: a SelectionChanged handler as the only entry;
                                    // removing it releases the connection point, and a following
                                    // Click add calls Init again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ResolveDataBind is wired like every other event; its helpers are distinguished from
        /// ResolveDataBindEx helpers only by which field is set.
        /// </summary>
        public event MapXLib.CMapXEvents_ResolveDataBindEventHandler ResolveDataBind
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // The shared connection point serves this event too; it is looked up here only
                    // if nothing is connected yet.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the ResolveDataBind field; the ResolveDataBindEx accessors further
                    // on use a different field.
                    tmp_SinkHelper.m_ResolveDataBindDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only the ResolveDataBind field is compared, so a helper added
                            // through ResolveDataBindEx is not matched here.
                            if (tmp_SinkHelper.m_ResolveDataBindDelegate != null &&
                                tmp_SinkHelper.m_ResolveDataBindDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Released only when the list held just this one helper before
                                    // removal.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ToolUsed handlers are kept apart from PolyToolUsed and AddFeatureToolUsed handlers by
        /// field alone; all three share the list and connection point.
        /// </summary>
        public event MapXLib.CMapXEvents_ToolUsedEventHandler ToolUsed
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Lookup only when unconnected; all ToolUsed adds after the first reuse the
                    // stored connection point.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Sets the ToolUsed field of the new helper; no other field is assigned here.
                    tmp_SinkHelper.m_ToolUsedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Passes over helpers whose ToolUsed field is null, including those of
                            // the other tool events.
                            if (tmp_SinkHelper.m_ToolUsedDelegate != null &&
                                tmp_SinkHelper.m_ToolUsedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // After release, a ToolUsed add repeats the lookup because
                                    // this field is null again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// RequestData follows the same add/remove pattern, one helper and one advise per handler.
        /// </summary>
        public event MapXLib.CMapXEvents_RequestDataEventHandler RequestData
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // If the container lookup fails, the exception propagates out of this add and
                    // no helper is created.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // The handler is stored after the cookie, in the RequestData field only.
                    tmp_SinkHelper.m_RequestDataDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Equality rather than reference identity is used, so an equal
                            // RequestData handler passed to remove detaches the earliest matching
                            // helper.
                            if (tmp_SinkHelper.m_RequestDataDelegate != null &&
                                tmp_SinkHelper.m_RequestDataDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Only the last remaining helper of any event triggers this
                                    // release.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// DataMismatch handlers share the connection and list with all other events.
        /// </summary>
        public event MapXLib.CMapXEvents_DataMismatchEventHandler DataMismatch
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Skipped whenever any helper is already listed, since the connection point is
                    // then non-null.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the DataMismatch field for the matching remove to find.
                    tmp_SinkHelper.m_DataMismatchDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Compared only on the DataMismatch field; null fields are skipped
                            // before Equals is called.
                            if (tmp_SinkHelper.m_DataMismatchDelegate != null &&
                                tmp_SinkHelper.m_DataMismatchDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // The count read before removal was 1, so the list is empty
                                    // and the connection point can go.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MapViewChanged handlers are each advised separately on the shared connection point.
        /// </summary>
        public event MapXLib.CMapXEvents_MapViewChangedEventHandler MapViewChanged
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Reuses the existing connection point if one is held; otherwise Init looks it
                    // up and starts the list.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Only the MapViewChanged field is set on this helper.
                    tmp_SinkHelper.m_MapViewChangedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Helpers advised for other events are skipped by the null check.
                            if (tmp_SinkHelper.m_MapViewChangedDelegate != null &&
                                tmp_SinkHelper.m_MapViewChangedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Example: MapViewChanged and MapDraw handlers attached;
                                    // removing the MapViewChanged one sees a count of 2, so this
                                    // line is not reached.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AnnotationAdded handlers follow the same per-handler helper and cookie scheme as every
        /// other event.
        /// </summary>
        public event MapXLib.CMapXEvents_AnnotationAddedEventHandler AnnotationAdded
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // The shared connection point is looked up here only if nothing is connected
                    // yet.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Sets the AnnotationAdded field, which the AnnotationAdded remove compares.
                    tmp_SinkHelper.m_AnnotationAddedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // AnnotationChanged helpers are not matched here, since only this
                            // field is tested.
                            if (tmp_SinkHelper.m_AnnotationAddedDelegate != null &&
                                tmp_SinkHelper.m_AnnotationAddedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Clears the connection point together with the list so a
                                    // later add reconnects from scratch.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AnnotationChanged handlers are matched by their own field; they share the list and
        /// connection point with AnnotationAdded and the rest.
        /// </summary>
        public event MapXLib.CMapXEvents_AnnotationChangedEventHandler AnnotationChanged
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Skipped when any event's helper already holds the connection open.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored only in the AnnotationChanged field.
                    tmp_SinkHelper.m_AnnotationChangedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Matches the earliest helper holding an equal AnnotationChanged
                            // handler.
                            if (tmp_SinkHelper.m_AnnotationChangedDelegate != null &&
                                tmp_SinkHelper.m_AnnotationChangedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Reached only when this helper was the last entry for any
                                    // event.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ThemeModifyRequested uses the same lifecycle: lazy connect, one advise per handler,
        /// teardown when the list empties.
        /// </summary>
        public event MapXLib.CMapXEvents_ThemeModifyRequestedEventHandler ThemeModifyRequested
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // The lookup happens only if the connection point has not yet been found, or
                    // has been released.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the ThemeModifyRequested field for the matching remove.
                    tmp_SinkHelper.m_ThemeModifyRequestedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only helpers with a non-null ThemeModifyRequested field can match.
                            if (tmp_SinkHelper.m_ThemeModifyRequestedDelegate != null &&
                                tmp_SinkHelper.m_ThemeModifyRequestedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // The next add of any event will call Init because this field
                                    // is null again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// DrawUserLayer handlers are advised individually; the helper's DrawUserLayer field holds
        /// the handler.
        /// </summary>
        public event MapXLib.CMapXEvents_DrawUserLayerEventHandler DrawUserLayer
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Reuses the connection point if any helper is listed.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // No other field of the helper is assigned.
                    tmp_SinkHelper.m_DrawUserLayerDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only the DrawUserLayer field is compared.
                            if (tmp_SinkHelper.m_DrawUserLayerDelegate != null &&
                                tmp_SinkHelper.m_DrawUserLayerDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Example: a single DrawUserLayer handler removed with a count
                                    // of 1 releases the connection point and drops the list.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// PolyToolUsed helpers are kept separate from ToolUsed helpers only by which field holds
        /// the handler.
        /// </summary>
        public event MapXLib.CMapXEvents_PolyToolUsedEventHandler PolyToolUsed
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Lookup only when the connection point is null.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the PolyToolUsed field only.
                    tmp_SinkHelper.m_PolyToolUsedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // A ToolUsed helper holding the same delegate is not matched, since
                            // its PolyToolUsed field is not set by its add.
                            if (tmp_SinkHelper.m_PolyToolUsedDelegate != null &&
                                tmp_SinkHelper.m_PolyToolUsedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Released together with the list when this was the only
                                    // entry.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MouseWheel handlers follow the same scheme as the other mouse events, sharing list and
        /// connection point.
        /// </summary>
        public event MapXLib.CMapXEvents_MouseWheelEventHandler MouseWheel
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Skipped when a connection point is already held from an earlier add.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the MouseWheel field.
                    tmp_SinkHelper.m_MouseWheelDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Matches only the MouseWheel field of each helper.
                            if (tmp_SinkHelper.m_MouseWheelDelegate != null &&
                                tmp_SinkHelper.m_MouseWheelDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // After this the list is dropped as well, so a MouseWheel
                                    // remove that follows finds nothing to do.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MapInitialized handlers are advised like all others; adding one after the connection has
        /// been torn down triggers a new lookup.
        /// </summary>
        public event MapXLib.CMapXEvents_MapInitializedEventHandler MapInitialized
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Calls Init only when unconnected.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the MapInitialized field only.
                    tmp_SinkHelper.m_MapInitializedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Compared by delegate equality on the MapInitialized field.
                            if (tmp_SinkHelper.m_MapInitializedDelegate != null &&
                                tmp_SinkHelper.m_MapInitializedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Reached only when this was the sole listed helper.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ResolveDataBindEx uses its own helper field, so its handlers are tracked separately from
        /// ResolveDataBind handlers.
        /// </summary>
        public event MapXLib.CMapXEvents_ResolveDataBindExEventHandler ResolveDataBindEx
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Shares the connection point found by any earlier add.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the ResolveDataBindEx field, not the ResolveDataBind one.
                    tmp_SinkHelper.m_ResolveDataBindExDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only the ResolveDataBindEx field is tested; ResolveDataBind helpers
                            // are skipped.
                            if (tmp_SinkHelper.m_ResolveDataBindExDelegate != null &&
                                tmp_SinkHelper.m_ResolveDataBindExDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Releases the connection point once no helper of any event
                                    // remains.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MapDraw handlers are advised one per helper on the shared connection point.
        /// </summary>
        public event MapXLib.CMapXEvents_MapDrawEventHandler MapDraw
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Lookup only if no connection point is held.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the MapDraw field only.
                    tmp_SinkHelper.m_MapDrawDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // MapDraw helpers are matched by this field alone.
                            if (tmp_SinkHelper.m_MapDrawDelegate != null &&
                                tmp_SinkHelper.m_MapDrawDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Nulled together with the list so the next add reconnects.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AddFeatureToolUsed is the third tool-related event; like the others it relies on its own
        /// field to be told apart in the shared list.
        /// </summary>
        public event MapXLib.CMapXEvents_AddFeatureToolUsedEventHandler AddFeatureToolUsed
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Reuses the existing connection point when one is held.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the AddFeatureToolUsed field only.
                    tmp_SinkHelper.m_AddFeatureToolUsedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Only helpers created by this event's add carry a handler in this
                            // field.
                            if (tmp_SinkHelper.m_AddFeatureToolUsedDelegate != null &&
                                tmp_SinkHelper.m_AddFeatureToolUsedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Released only when the whole list held this single helper.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// LabelChanged handlers follow the same per-handler advise, shared list and last-helper
        /// teardown as every event above.
        /// </summary>
        public event MapXLib.CMapXEvents_LabelChangedEventHandler LabelChanged
        {
            add
            {
                CMapXEvents_SinkHelper tmp_SinkHelper;
                int tmp_cookie;

                lock(this)
                {
                    // Lookup only when unconnected.
                    if (m_ConnectionPoint == null) Init();

                    // Create sink helper.
                    tmp_SinkHelper = new CMapXEvents_SinkHelper();

                    // Connect to connection point.
                    m_ConnectionPoint.Advise(tmp_SinkHelper, out tmp_cookie);
                    tmp_SinkHelper.m_dwCookie = tmp_cookie;
                    // Stored in the LabelChanged field only.
                    tmp_SinkHelper.m_LabelChangedDelegate = value;

                    // Save sinkhelper.
                    m_aEventSinkHelpers.Add(tmp_SinkHelper);
                }
            }
            remove
            {
                lock(this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // look for sinkhelper with matching delegate
                        int tmp_count = m_aEventSinkHelpers.Count;
                        int tmp_looper;
                        CMapXEvents_SinkHelper tmp_SinkHelper;

                        for(tmp_looper = 0; tmp_looper < tmp_count; tmp_looper++)
                        {
                            tmp_SinkHelper = (CMapXEvents_SinkHelper) m_aEventSinkHelpers[tmp_looper];
                            // Matches the earliest helper with an equal LabelChanged handler.
                            if (tmp_SinkHelper.m_LabelChangedDelegate != null &&
                                tmp_SinkHelper.m_LabelChangedDelegate.Equals(value))
                            {
                                // Disconnect, Release and Remove SinkHelper
                                m_aEventSinkHelpers.RemoveAt(tmp_looper);
                                m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                                // Is this the last SinkHelper?
                                if (tmp_count == 1)
                                {
                                    // There's no need to keep this ConnectionPoint any longer.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Once nulled, the next add of any event runs Init again.
                                    m_ConnectionPoint = null;
                                    // Release ArrayList
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes no COM connection; it only keeps the object for later lookups. For a COM object
        /// the explicit cast queries for the container interface and throws InvalidCastException if
        /// it is missing, while a null argument passes the cast and fails only when the first add
        /// calls Init.
        /// </summary>
        public CMapXEvents_EventProvider(object thisObject)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer) thisObject;
        }

        /// <summary>
        /// Tells the GC not to finalize this instance (the class has no finalizer of its own).
        /// </summary>
        public void Dispose()
        {
            // The advised helpers and the connection point are left as they are; they are released
            // only through the remove accessors, the last of which releases the connection point.
            GC.SuppressFinalize(this);
        }
    }
}
