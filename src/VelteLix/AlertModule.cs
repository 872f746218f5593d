/*
 * Shows one shared alert window in two modes. In alert mode it has a single OK button, and any
 * touch or background click also dismisses it. In confirm mode it has Yes and No buttons. Button
 * handlers are added in show and removed in hide, together with the dismiss listeners. Each answer
 * hides the window and dispatches the same reused ALERT_EVENT, carrying the button code (Y, N, or
 * empty for a dismissal) and any confirm data, then runs the matching one-shot callback.
 */
using System;
using UnityEngine;

namespace VelteLix
{
    public class AlertModule : MonoModuleInterface
    {
        private static AlertModule _instance;

        /// <summary>
        /// Each callback is run once by the Yes/OK or No handler and then cleared; each handler
        /// also clears the other side's callback.
        /// </summary>
        public Dispatcher.Method yesCallPointer;
        public Dispatcher.Method noCallPointer;

        AudioPlayer _audioPlayer;
        Events _event;
        /// <summary>
        /// Data passed to confirm(info, data), sent with the next answer event.
        /// </summary>
        object _data;
        AlertView _root;
        float _alphaTime = 0.25f;

        public static AlertModule instance
        {
            get {
                if (AlertModule._instance == null)
                {
                    //Monobehavior do not support initialazation with "new".
                    AlertModule._instance = ModuleManager.getModule("AlertView", true) as AlertModule;
                    AlertModule._instance.init();
                }
                return AlertModule._instance;
            }
        }

        //initial
        void Start()
        {

            // Initial UI data.
            init();
        }

        protected override bool init() {
            if (!base.init())
                return false;

            initWindow("AlertView");
            _root = (AlertView)this.view;
            _root.layer = MonoUIInterface.AlertLayer;

            // One event object serves every answer, so each dispatch overwrites the button and
            // data entries of the last one.
            _event = new Events();
            _event.type = Events.ALERT_EVENT;

            return true;
        }

        private void noBtnClick(Events evt)
        {
            hide();
            _event.data.put("button", "N");
            _event.data.put("data", this._data);
            this.dispatch(_event);
            // Cleared after dispatch so that data does not carry over to the next confirm; the Yes
            // callback is dropped because it can no longer fire.
            this._data = null;
            yesCallPointer = null;

            if (noCallPointer != null)
            {
                noCallPointer(null);
                noCallPointer = null;
            }
        }

        private void yesBtnClick(Events evt)
        {
            hide();
            _event.data.put("button", "Y");
            _event.data.put("data", this._data);
            this.dispatch(_event);
            this._data = null;
            noCallPointer = null;
            if (yesCallPointer != null)
            {
                yesCallPointer(null);
                yesCallPointer = null;
            }
        }



        public override void show()
        {
            base.show();
            _root.addEvent(_root.NoButton, Events.MOUSE_CLICK, noBtnClick);
            _root.addEvent(_root.YesButton, Events.MOUSE_CLICK, yesBtnClick);
            // The OK button shares the Yes handler, so OK answers Y and runs yesCallPointer.
            _root.addEvent(_root.AlertOKButton, Events.MOUSE_CLICK, yesBtnClick);

            // Text is reset on each show; alert and confirm fill it afterwards.
            _root.AlertText.text = string.Empty;

            _root.YesLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Yes");
            _root.NoLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("No");
        }

        /// <summary>
        /// Dismissal by touch or background click answers with an empty button code and, unlike the
        /// Yes and No handlers, leaves _data and both callbacks in place.
        /// </summary>
        private void mouseDown(Events evt)
        {
            hide();
            _event.data.put("button", string.Empty);
            _event.data.put("data", this._data);
            this.dispatch(_event);
        }

        public override void hide()
        {
            base.hide();
            _root.removeEvent(_root.NoButton, Events.MOUSE_CLICK, noBtnClick);
            _root.removeEvent(_root.YesButton, Events.MOUSE_CLICK, yesBtnClick);
            _root.removeEvent(_root.AlertOKButton, Events.MOUSE_CLICK, yesBtnClick);
            _root.removeEvent(_root.BG, Events.MOUSE_CLICK, mouseDown);
            TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, mouseDown);
        }

        public void alert(string info)
        {
            if (!isShow)
            {
                show();
            }
            // If info is empty after chgSpace, the method returns here with the window already
            // shown and its text blank.
            info = StringUtil.chgSpace(info);
            if (info == String.Empty)
            {
                return;
            }
            _root.AlertText.text = info;

            GameObjectUtil.hide(_root.NoButton.gameObject);
            GameObjectUtil.hide(_root.YesButton.gameObject);
            GameObjectUtil.show(_root.AlertOKButton.gameObject);

            // In alert mode, any touch or background click closes the window.
            TouchControl.instance.addEventListener(Events.TOUCH_CLICK, mouseDown);
            _root.addEvent(_root.BG, Events.MOUSE_CLICK, mouseDown);
        }


        public void confirm(string info, Dispatcher.Method yesCall = null ,Dispatcher.Method noCall = null)
        {
            // alert shows the window and sets the text; if the text is empty it returns early, but
            // confirm still continues.
            this.alert(info);

            // A null argument leaves any callback stored earlier in place.
            if (yesCall != null)
            {
                yesCallPointer = yesCall;
            }

                        
            if( noCall != null)
            {
                noCallPointer = noCall;
            }

            GameObjectUtil.show(_root.NoButton.gameObject);
            GameObjectUtil.show(_root.YesButton.gameObject);
            GameObjectUtil.hide(_root.AlertOKButton.gameObject);

            // Removing the dismiss listeners that alert added keeps a stray touch from closing a
            // confirm without an answer.
            _root.removeEvent(_root.BG, Events.MOUSE_CLICK, mouseDown);
            TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, mouseDown);
        }


        /// <summary>
        /// This overload stores data for the event instead of callbacks, sets the text without
        /// chgSpace, and does not hide the OK button.
        /// </summary>
        public void confirm(string info, object data)
        {
            if (!isShow)
            {
                show();
            }
            _data = data;

            _root.AlertText.text = info;

            GameObjectUtil.show(_root.NoButton.gameObject);
            GameObjectUtil.show(_root.YesButton.gameObject);
            TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, mouseDown);
            _root.removeEvent(_root.BG, Events.MOUSE_CLICK, mouseDown);
        }
    }   
}
