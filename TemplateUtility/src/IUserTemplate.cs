/*
 * Declares an internal contract of two events plus the sizing, splitting, zone, undo, zoom and
 * file members that callers use through this interface. The only Windows Forms dependency is the
 * Control returned by GetSelectedControl.
 */
using System.Windows.Forms;

namespace TemplateUtility
{
    /// <summary>
    /// No access modifier is given, so the interface is internal to its assembly, and its members
    /// are implicitly public.
    /// </summary>
    interface IUserTemplate
    {
        /// <summary>
        /// Both event delegate types are nested in UserTemplate, so implementers and subscribers
        /// still reference that class.
        /// </summary>
        event UserTemplate.OnChildControlSelect ChildControlSelected;
        event UserTemplate.ZoneChosen Chosen;

        void AddBorder( string splitType, decimal borderSize, decimal topSize, decimal bottomSize, decimal leftSize, decimal rightSize, bool newTemplate );
        int DpiX { get; set; }
        bool FileLocked { get; set; }
        string Filename { get; set; }
        string GetCommandList();
        string GetDebugList();
        Control GetSelectedControl();
        string GetUndoList();
        bool IsRotated { get; set; }
        /// <summary>
        /// Get-only, so callers can query selection but cannot assign it.
        /// </summary>
        bool IsZoneSelected { get; }
        decimal LabelHeightUnits { get; set; }
        decimal LabelWidthUnits { get; set; }
        Zone LastZone { get; set; }
        string Lock();
        bool NeedSave { get; set; }
        void New();
        bool NextZone( int increment );
        string Open( string fileName );
        void OperationRedo();
        void OperationUndo();
        string Password { get; set; }
        bool ResizeZone();
        void Rotate( bool reset );
        string Save( bool SaveAs, bool useFilename );
        string SaveForEM( bool hasSaved, bool needDialog );
        void SaveSignalFile();
        void SetSize( decimal labelWidth, decimal labelHeight, string formatName );
        int SnapInterval { get; set; }
        void SplitZone( string splitType, bool withMove );
        string Units { get; set; }
        string Unlock();
        Zone UpdateZoneLock( int zoneNumber, bool zoneLock );
        Zone UpdateZoneType( int zoneNumber, string zoneType );
        /// <summary>
        /// Also get-only: callers can read the XML text but cannot assign it.
        /// </summary>
        string XmlDoc { get; }
        int ZoomIn();
        int ZoomOut( bool reset );
    }
}
