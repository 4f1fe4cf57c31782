/*
 * Holds two ints and an int array. Clone builds a new IntMixArray, copies first and second, and
 * passes third through CloneUtils.Copytab. SpecIntMixArray pairs an id with a list of these.
 */
using Game.Bussiness;
using System;
using System.Collections.Generic;

namespace Game.BussinessData
{
    public class IntMixArray : ICloneable
    {
        //first,second,[]
        public int first;
        public int second;
        public int[] third;

        public object Clone()
        {
            IntMixArray a = new IntMixArray();
            a.first = first;
            a.second = second;
            a.third = CloneUtils.Copytab(third);
            return a;
        }
    }

    public class SpecIntMixArray
    {
        public int id;
        public List<IntMixArray> list;
    }
}
