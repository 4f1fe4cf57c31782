/*
 * Shows constructor order with a virtual init hook. TestBaseClass's constructor calls __init, so
 * the most-derived override runs before any derived constructor body. For new Test2(data) the log
 * order is "Test1 init", "Test2 init", then the Test1 constructor message and the Test2
 * constructor message.
 */
using System;
using Game.Bussiness;
using UnityEngine;
using Object = System.Object;

namespace Game.Bussiness
{
    public class TestBaseClass
    {
        /// <summary>
        /// Calls the virtual hook before derived constructor bodies run, so overrides cannot rely
        /// on state those constructors assign.
        /// </summary>
        public TestBaseClass()
        {
            __init();
        }

        protected virtual void __init()
        {
            
        }
    }

    public class Test1: TestBaseClass
    {
        protected EntityData entityData;

        public Test1()
        {
            PrintUtils.LogColor("Test1默认构造函数");
        }

        public Test1(EntityData entityData)
        {
            PrintUtils.LogColor("Test1构造函数");
        }

        protected override void __init()
        {
            base.__init();
            PrintUtils.LogColor("Test1 init");
        }
    }

    public class Test2: Test1
    {
        public Test2(EntityData entityData) : base(entityData)
        {
            PrintUtils.LogColor("Test2构造函数");
        }
        
        protected override void __init()
        {
            base.__init();
            PrintUtils.LogColor("Test2 init");
        }
    }

    public class Test3: Test1
    {
        /// <summary>
        /// No base call is written, so Test1's parameterless constructor runs and the argument is
        /// not passed to it.
        /// </summary>
        public Test3(EntityData entityData)
        {
            PrintUtils.LogColor("Test3构造函数");
        }
    }
}
