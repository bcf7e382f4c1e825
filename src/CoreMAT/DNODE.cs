/*
 * One history entry: key strings, their matrix result, and list links.
 */
using System;

namespace MIVIREX.CoreMAT
{
    class DNODE
    {
        public String[] member;
        public Matrix value;
        public int total;
        public bool DisplayDo;
        public DNODE pPrev;
        public DNODE pNext;
    }
}
