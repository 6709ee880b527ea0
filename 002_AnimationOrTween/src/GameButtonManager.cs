/*
 * Forwards an NGUI click through SendMessage to a named method on the object tagged AppManager or
 * GameManager.
 */
using UnityEngine;


public class GameButtonManager : MonoBehaviour {
		public string   functionName;
		public int		intArgument;
		public string	strArgument;
		public bool		arrFlg;
		[SerializeField] private bool	DoNotUseflags;
		[SerializeField] private bool	UseBtnActBtnActController;
	
		void OnClick(){

				// The click goes through while buttons are enabled globally, or always when
				// DoNotUseflags is set.
				if( DoNotUseflags || AppMainManager.MsGameButtonFlg() ) {
						
						if ( functionName == string.Empty ) {
								return;
						}

						//呼び出すオブジェクトで関数を指定
						GameObject goOpenScroll;

						//呼び出すべきスクリプトがメインアプリ内か、ゲーム内かで呼び出し先を選ぶ
						if(UseBtnActBtnActController){
								goOpenScroll = GameObject.FindGameObjectWithTag("AppManager");
						}else{
								goOpenScroll = GameObject.FindGameObjectWithTag("GameManager");
						}
						
						// Arguments are chosen in this order. With arrFlg set and a non-empty
						// strArgument, both values are sent as a string array, number first.
						// Otherwise a non-zero intArgument is sent, then a non-empty strArgument,
						// then nothing. An intArgument of 0 is never sent as a number.
						if( arrFlg && strArgument != string.Empty ){
								string[] StrParam;
								string strIntArgument = intArgument.ToString();

								StrParam	= new string[]{ strIntArgument , strArgument };
								goOpenScroll.SendMessage (functionName,StrParam);
						}else if ( intArgument != 0 ) {
								goOpenScroll.SendMessage (functionName,intArgument);
						} else if( strArgument != string.Empty ){
								goOpenScroll.SendMessage (functionName,strArgument);
						} else {
								goOpenScroll.SendMessage (functionName);
						}
				}
		}
}
