/*
 * Registers only the chat proxy with this facade.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ChatFacade : Facade
    {
        protected override void __initFacade()
        {
            this.BindProxy<ChatProxy>(this);
        }
    }
}
