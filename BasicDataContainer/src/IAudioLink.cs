/*
 * Declares the contract for an audio link: a GUID, name and LinkMode, two member lists (initiative
 * and passive) that grow one IMember at a time and are read back as lists, and a set of flags,
 * images, rectangles and points that hold its drawing and selection state. The interface leaves
 * open whether implementers return copies.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BasicDataContainer
{
    public interface IAudioLink
    {
        string AudioLinkGuid
        {
            get;
            set;
        }
        string LinkName
        {
            get;
            set;
        }
        LinkMode LinkMode
        {
            get;
            set;
        }
        /// <summary>
        /// Members are added singly here and read as a whole through GetInitiativeMemberList; the
        /// passive pair below works the same way.
        /// </summary>
        void AppendInitiativeMemberList(IMember initiativeMember);
        void AppendPassiveMemberList(IMember passiveMember);
        List<IMember> GetInitiativeMemberList();
        List<IMember> GetpassiveMemberList();
        bool Active
        {
            get;
            set;
        }
        string EnableFlag
        {
            get;
            set;
        }
        bool IsMove
        {
            get;
            set;
        }
        bool IsSeleced
        {
            get;
            set;
        }
        Image AudioLinkCheckImage
        {
            get;
            set;
        }
        Rectangle AudioLinkCheckRectangle
        {
            get;
            set;
        }
        Rectangle AudioLinkRectangle
        {
            get;
            set;
        }
        Point DrawNamePoint
        {
            get;
            set;
        }
        Bitmap DrawMembers
        {
            get;
            set;
        }
        Point DrawMembersPoint
        {
            get;
            set;
        }
        bool IsExpend
        {
            get;
            set;
        }
    }
}
