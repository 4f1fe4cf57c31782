/*
 * Base for link lines drawn between two points, built through CreateLine. CreateLine picks the
 * subclass from the line type, stores the parameters and then calls Create. Create and UpdatePos
 * forward to protected virtual hooks, and the colour hooks. All of these hooks are empty here, so
 * subclasses supply the drawing.
 */
using System;
using UnityEngine;
using Game;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class LinkLineBase : BaseClass
    {
        protected LinkLineDefine.LinkLineParam param;

        public void SetParam(LinkLineDefine.LinkLineParam param)
        {
            this.param = param;
        }

        public void UpdatePos(Vector3 beginPos, Vector3 targetPos)
        {
            OnUpdatePos(beginPos, targetPos);
        }

        protected virtual void OnUpdatePos(Vector3 beginPos, Vector3 targetPos)
        {
            
        }

        protected virtual void SetColor(String color)
        {
            
        }

        protected virtual void ResetColor()
        {
            
        }

        //创建链线
        public void Create()
        {
            OnCreate();
        }

        protected virtual void OnCreate()
        {
            
        }

        /// <summary>
        /// param is set before Create so that the subclass's OnCreate and later OnUpdatePos calls
        /// can read it. Only straight_line and curve_line produce a line.
        /// </summary>
        public static LinkLineBase CreateLine(LinkLineDefine.LineType lineType, LinkLineDefine.LinkLineParam param)
        {
            LinkLineBase linLine = null;

            if(lineType == LinkLineDefine.LineType.straight_line)
            {
                
                linLine = new StraightLinkLine();
            }
            else if(lineType == LinkLineDefine.LineType.curve_line)
            {
                linLine = new CurveLinkLine();
            }

            linLine.SetParam(param);
            linLine.Create();
            return linLine;
        }
    }
}
