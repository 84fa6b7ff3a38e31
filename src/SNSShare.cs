/*
 * Each button handler posts the same fixed promotional message and link through SocialConnector.
 * The only difference between the handlers is the service chosen: Twitter, Facebook or LINE. The
 * text is passed as the message and the link as a separate argument.
 */
using UnityEngine;

public class SNSShare : MonoBehaviour {

	public void OnClick()
	{
		SocialConnector.PostMessage ( SocialConnector.ServiceType.Twitter, 
		                             "漢字と漢字で漢字を作れ！\n漢字落ちゲー、テト字スが面白い！\n\n #テト字ス #漢字落ちゲー\n", "https://www.game-studio.example/02products/app_tetojisu/" );
	}
	// facebook
	public void OnClickFacebook()
	{
		SocialConnector.PostMessage ( SocialConnector.ServiceType.Facebook, 
		                             "漢字と漢字で漢字を作れ！\n漢字落ちゲー、テト字スが面白い！\n\n #テト字ス #漢字落ちゲー\n", "https://www.game-studio.example/02products/app_tetojisu/" );
	}
	// LINE
	public void OnClickLine()
	{
		SocialConnector.PostMessage ( SocialConnector.ServiceType.Line, 
		                             "漢字と漢字で漢字を作れ！\n漢字落ちゲー、テト字スが面白い！\n\n #テト字ス #漢字落ちゲー\n", "https://www.game-studio.example/02products/app_tetojisu/" );
	}
}
