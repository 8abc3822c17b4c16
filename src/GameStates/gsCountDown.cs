/*
 * Shows a red countdown of 3, 2, 1, 0 and removes itself with PopState when the count runs out. It
 * subscribes no keyboard handler of its own.
 */
using System.Drawing;
using SdlDotNet;

namespace BlindShark.GameStates
{
	/// <summary>
	/// Display the countdown
	/// </summary>
	public class gsCountDown : GameState
	{
		Surface sCadre;
		SdlDotNet.Font fMessage;
		Surface sMessage;
		int iCount;
		
		public gsCountDown()
		{
			sCadre=new Surface(new Size(400,300));
			fMessage=new SdlDotNet.Font("fonts/comicbd.ttf",40);
			iCount=3;
			ClockManager.AddTimeEvent(new TimeEvent(iCount+1,1000,new TimeEvent.Call(DecreaseCount)));
        }

		public void Draw()
		{
			sCadre.Fill(Color.Black);
			sMessage=fMessage.Render(iCount.ToString(),Color.Red);
			sCadre.Blit(sMessage);
			ScreenManager.MainScreen.Blit(sCadre,new Point(200,150));
		}

		public void CleanUp()
		{
		}

		public void HandleEvents()
		{
		}

		public void Update()
		{
		}

		public void Init() 
		{
		}

		public void DecreaseCount()
		{
			iCount-=1;
			// The timer is registered for iCount+1 = 4 calls, which take iCount to 2, 1, 0 and -1.
			// Only the fourth call pops the state.
			if(iCount==-1)
				GameStateManager.PopState();

        }
	}
}
