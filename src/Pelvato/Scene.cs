using System.Collections.Generic;
using UnityEngine;

namespace Pelvato
{
	/// <summary> Scene은 Pelvato 프레임워크의 뼈대가 되는 관리 클래스입니다 </summary>
	public abstract class Scene : Control
	{
		public bool bPause = false;
		static Scene _Inst;
		public InputEvent currentEvent;
		public InputEvent zoomEvent;

		bool bPressButton;
		AndroidJavaClass _s_activity = null;
		List<Control> ctrlList;
		List<InputEvent> inputevent_touch = new List<InputEvent>();
		/// <summary> 안드로이드 기능을 사용하기 위한 Main 프로그램을 리턴합니다 </summary>
		public AndroidJavaClass activity {
			get{
				if(_s_activity == null){
					AndroidJNI.AttachCurrentThread();
					_s_activity = new AndroidJavaClass("com.obvevia.androidaddon.Main");
				}
				return _s_activity;
			}
		}

		public virtual void OnUpdate(){}

		private Vector2 tempVec = new Vector2();
		/// <summary>
		/// Converts a screen pixel to world units for an orthographic camera, taking its viewport
		/// rect into account. Example: width 1000, rect x 0, width 1, touch x 750 gives (1.5 - 1) =
		/// 0.5 times the half-width.
		/// </summary>
		Vector2 GetScenePosfromScreen(float _x, float _y)
		{
			_x = _x - mainCamera.rect.x * Screen.width;

			_x = _x / mainCamera.rect.width;
			tempVec.x = mainCamera.orthographicSize * mainCamera.aspect * (_x * 2 / Screen.width - 1);
			_y = _y - mainCamera.rect.y * Screen.height;
			_y = _y / mainCamera.rect.height;
			tempVec.y = mainCamera.orthographicSize * (_y * 2 / Screen.height - 1);
			return tempVec;
		}

		/// <summary>
		/// Scales the z difference by 1000 before truncating to int, so depths closer than 0.001
		/// compare as equal.
		/// </summary>
		int CtrlSort(Control p1, Control p2) { return (int)((p1.z - p2.z) * 1000); }

		/// <summary>
		/// Controls are visited in sorted depth order; a hit control stops the walk unless
		/// EnableTrans lets the event pass to the controls below.
		/// </summary>
		void EventPress(InputEvent ie)
		{
			currentEvent = ie;
			foreach (Control obj in ctrlList)
			{
				// eventObject is set before each test so callbacks can tell which control is being
				// handled.
				Control.eventObject = obj.gameObject;
				if (obj.IsBound(ie.x, ie.y))
				{
					obj._OnPress();
					if (!obj.EnableTrans)
						break;
				}
			}
		}

		void EventRelease(InputEvent ie)
		{
			currentEvent = ie;
			foreach (Control obj in ctrlList)
			{
				Control.eventObject = obj.gameObject;
				if (obj.IsBound(ie.x, ie.y))
				{
					// Release is always followed by Out, so a control does not stay in the over
					// state after the finger lifts.
					obj._OnRelease();
					obj._OnOut();
					if (!obj.EnableTrans)
						break;
				}
			}
		}

		/// <summary> 마우스뿐 아니라 드래그 이벤트에서도 발생 </summary>
		void EventMouseMove(InputEvent ie)
		{
			currentEvent = ie;

			// Once any touch has moved, moves are sent as drags; otherwise they are hover enter
			// and leave events.
			if (bPressButton)
			{
				foreach (Control obj in ctrlList)
				{
					Control.eventObject = obj.gameObject;
					if (obj.IsBound(ie.x, ie.y))
					{
						obj._OnDrag();
						if (!obj.EnableTrans)
							break;
					}
					else if (obj.bOver)
						obj._OnOut();
				}
			}
			else
			{
				foreach (Control obj in ctrlList)
				{
					Control.eventObject = obj.gameObject;
					if (obj.IsBound(ie.x, ie.y))
					{
						if (!obj.bOver)
						{
							obj._OnOver();
							if (!obj.EnableTrans)
								break;
						}
					}
					else if (obj.bOver)
					{
						obj._OnOut();
						if (!obj.EnableTrans)
							break;
					}
				}
			}
		}

		/// <summary>
		/// 컨트롤들에서 공용으로 사용할 수 있는 키 이벤트
		/// 컨트롤에서 Obj 클래스에서 OnKeyPress(KeyCode)를 경우 키 이벤트 검사를 더이상 하지 않습니다
		/// </summary>
		public void EventKeyPress(KeyCode keycode)
		{
			foreach (Control obj in ctrlList)
			{
				Control.eventObject = obj.gameObject;
				if (!obj.bHide && obj.OnKeyPress(keycode))
					break;
			}
		}

		void OnGUI() { if (Event.current.type == EventType.KeyDown) EventKeyPress(Event.current.keyCode); }

		void Update()
		{
			// Sorting every frame keeps dispatch order right when a control's z changes after it
			// was added.
			ctrlList.Sort(CtrlSort);

			if (Input.touches.Length > 0)
			{
				// touchIndex is the entry of inputevent_touch that matches the current touch;
				// it falls back by one on each Ended touch because that entry is removed.
				int touchIndex = 0;
				for (int i = 0; i <Input.touches.Length; i++)
				{
					switch (Input.touches[i].phase)
					{
						case UnityEngine.TouchPhase.Began:
							InputEvent ie = new InputEvent ();
							inputevent_touch.Add (ie);

							ie.SetPos(this.GetScenePosfromScreen (Input.touches [i].position.x, Input.touches [i].position.y), true);

							ie.type = InputEvent.InputType.PRESS;
							this.EventPress (ie);

							// A second touch that begins starts a zoom event placed at the
							// midpoint between the first and this touch.
							if (touchIndex > 0) { // 줌 이벤트 생성
								zoomEvent = new InputEvent();  
								zoomEvent.SetPos(Vector2.Lerp(inputevent_touch [0].position, inputevent_touch [touchIndex].position, 0.5f), true);
							}
							break;
						case UnityEngine.TouchPhase.Ended:
							// A touch that ends without a tracked entry still moves touchIndex back
							// so later touches stay aligned.
							if (inputevent_touch.Count == 0) {
								touchIndex--;
								break;
							}
							inputevent_touch[touchIndex].type = InputEvent.InputType.RELEASE;
							this.EventRelease(inputevent_touch[touchIndex]);
							inputevent_touch.RemoveAt (touchIndex); 
							touchIndex--; 
							// Lifting any finger ends the zoom.
							zoomEvent = null;
							break;
						default:
							if (inputevent_touch.Count == 0)
								break;
							bPressButton = true;
							inputevent_touch[touchIndex].type = InputEvent.InputType.DRAG;
							inputevent_touch[touchIndex].SetPos(this.GetScenePosfromScreen(Input.touches[i].position.x, Input.touches[i].position.y), false);
							this.EventMouseMove(inputevent_touch[touchIndex]);
							// The zoom delta is signed by the relative order of the two touches,
							// so fingers moving apart and moving together give opposite signs.
							if (zoomEvent != null) {
								if (inputevent_touch [0].x > inputevent_touch [touchIndex].x) {
									zoomEvent.dx = inputevent_touch [touchIndex].dx - inputevent_touch [0].dx;
								} else {
									zoomEvent.dx = inputevent_touch [0].dx - inputevent_touch [touchIndex].dx;
								}
								if (inputevent_touch [0].y > inputevent_touch [touchIndex].y) { 
									zoomEvent.dy = inputevent_touch [touchIndex].dy - inputevent_touch [0].dy;
								} else {
									zoomEvent.dy = inputevent_touch [0].dy - inputevent_touch [touchIndex].dy;
								}
							}
							break;
					}
					touchIndex++;
				}
			}
			else if (inputevent_touch != null)
			{
				// With no touches the tracked list is emptied, so the next press starts again at
				// index zero.
				inputevent_touch.Clear();
			}
			OnUpdate();
		}

		public static Scene a
		{
			get { return _Inst; }
		}

		void OnDestroy()
		{
			_Inst = null;
		}

		/// <summary>
		/// Registers this scene as the single instance and as the shared scene for every Obj before
		/// the subclass OnAwake runs.
		/// </summary>
		void Awake()
		{
			_Inst = this;
			Obj.scene = this;
			Application.targetFrameRate = 60; // 프레임율을 60FPS로 설정
			ctrlList = new List<Control> ();

			this.OnAwake ();
		}
		/// <summary> 화면 가로 크기 </summary>
		override public float width
		{
			get { return Obj.mainCamera.GetWidth(); }
		}
		/// <summary> 화면 세로 크기 </summary>
		override public float height
		{
			get { return Obj.mainCamera.GetHeight(); }
		}

		public static void NextScene(string scenename)
		{
			Application.LoadLevel(scenename);
		}

		public override float z
		{
			// The scene reports a fixed depth of 9000.
			get { return 9000.0f; }
		}

		/// <summary>
		/// The scene covers the whole screen, so it accepts every point.
		/// </summary>
		public override bool IsBound(float _x, float _y)
		{
			return true;
		}

		public void AddSceneControl(Control ctrl)
		{
			// Duplicate adds are ignored.
			if (!ctrlList.Contains(ctrl))
				ctrlList.Add(ctrl);
		}

		/// <summary>
		/// Scene에 추가되는 컨트롤(화면에 리스트로 표시되는 컴포넌트들의 집합)에서 사용하는 함수입니다. 
		/// </summary>
		/// <param name="ctrl">삭제 할 컨트롤 핸들러</param>
		public void RemoveSceneControl(Control ctrl)
		{
			ctrlList.Remove(ctrl);
		}

		// 안드로이드용 Toast를 출력
		public void toast(string str)
		{
			activity.CallStatic("toast", str);
		}
	}

	/// <summary> Scene에 해당하는 프레임워크 함수 몇가지를 한군데로 합쳐놓은 static class </summary>
	public static class SceneManagerExtension
	{
		/// <summary> Scene에 인자로 넘어온 Control을 추가합니다 </summary>
		/// <param name="scene">대상</param>
		/// <param name="ctrl">추가할 컨트롤</param>
		public static void AddCtrl(this Scene scene, Control ctrl)
		{
			scene.AddSceneControl(ctrl);
		}

		/// <summary> Scene에 인자로 넘어온 Control을 제거합니다 </summary>
		/// <param name="scene">대상</param>
		/// <param name="ctrl">제거할 컨트롤</param>
		public static void RemoveCtrl(this Scene scene, Control ctrl)
		{
			scene.RemoveSceneControl(ctrl);
		}
	}
}
