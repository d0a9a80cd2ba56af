/*
 * Two read-write properties that a control must carry to be combined with template controls: its
 * index on the template and a flag for sending it to the back.
 */
namespace TemplateUtility
{
    ///<summary>
    ///this is an interfaceto make any changes to Template when adding additional controls to be combined in with template controls.
    ///</summary>
    public interface ITemplateControl
    {
        int IndexOnTemplate
        {
            get;
            set;
        }

        bool NeedSendToBack
        {
            get;
            set;
        }


    }
}
