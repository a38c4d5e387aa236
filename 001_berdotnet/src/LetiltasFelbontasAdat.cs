/*
 * Groups one DolgLetiltFelbont row with its lists of DolgLevontLetilt and DolgLetiltMasutt items;
 * both lists stay null until assigned.
 */
using System.Collections.Generic;

namespace berdotnet
{
    public class LetiltasFelbontasAdat
    {
        public DolgLetiltFelbont FelbSor;
        public List<DolgLevontLetilt> Levontak;
        public List<DolgLetiltMasutt> MasuttFizetettek;
    }
}
