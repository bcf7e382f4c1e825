namespace MIVIREX.CoreREG
{
    public class StatLin : Stat
    {
        /// <summary>
        /// All five lists start empty, so a new instance holds no entries.
        /// </summary>
        public StatLin()
        {
            valueXMain = new System.Collections.ArrayList();
            valueYMain = new System.Collections.ArrayList();
            valueX = new System.Collections.ArrayList();
            valueY = new System.Collections.ArrayList();
            freqXY = new System.Collections.ArrayList();
        }
    }
}
