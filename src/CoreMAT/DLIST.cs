/*
 * Head and tail ends of a doubly linked list of DNODE entries.
 */
namespace MIVIREX.CoreMAT
{
    class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }
}
