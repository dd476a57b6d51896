/*
 * Adds _rev and _attachments to PPF_db; this Dispose hides the base method and also drops
 * _attachments.
 */
namespace DraviTix.Classes
{
    class PPF_receive : PPF_db
    {
        public string _rev { get; set; }
        public object _attachments { get; set; }
        public PPF_receive(PPF ppf) : base(ppf)
        {
        }
        public new void Dispose()
        {
            base.Dispose();
            _attachments = null;
        }
    }
}
