/*
 * Shows pop-up displays one at a time. Each Display* method wraps a show call in a closure and
 * passes it to PushNewDisplayAction, which gives it an ID and a priority. ShowDisplay puts it in
 * the queue for that priority. RunNext starts the head of the highest non-empty queue, but only
 * when no display is open. The UI must call DisplayClosed when a display closes so that the next
 * one can run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BE
{
    public class BEDisplayManager : MonoBehaviour
    {
        public static BEDisplayManager instance;
        private int nextID = 1;
        private Queue<DisplayAction> low;
        private Queue<DisplayAction> med;
        private Queue<DisplayAction> high;
        /// <summary>
        /// IDs of the displays now on screen. A nested display stacks on top of the one that opened
        /// it, and a non-empty stack stops queued displays from starting.
        /// </summary>
        private Stack<int> displaysStack;

        private System.Action OnDisplayOn;
        private System.Action OnDisplayOff;

        void Awake()
        {
            if(instance == null)
            {
                instance = this;
            }
            DontDestroyOnLoad(instance);


            low = new Queue<DisplayAction>();
            med = new Queue<DisplayAction>();
            high = new Queue<DisplayAction>();
            displaysStack = new Stack<int>();
        }

        /// <summary>
        /// Clears pending entries and open-display bookkeeping without closing anything, and
        /// restarts IDs at 1. Callbacks left out become null, so OnDisplayOn and OnDisplayOff stop
        /// firing.
        /// </summary>
        public void ResetAll(System.Action onDisplayOn = null, System.Action onDisplayOff = null)
        {
            low.Clear();
            med.Clear();
            high.Clear();
            displaysStack.Clear();
            nextID = 1;
            UISGGenericPopUp.Reset();

            OnDisplayOn = onDisplayOn;
            OnDisplayOff = onDisplayOff;
        }

        void RunNext()
        {
            if (displaysStack.Count != 0)
                return;

            // High empties before Medium, and Medium before Low; each queue is first-in first-out.
            // Example: Low A runs at once on an idle screen; High B and then Medium C arrive while
            // A is open and wait; when A closes, B runs, and C runs after B closes.
            if (high.Count > 0)
            {
                RunAction(high.Dequeue());
            }
            else if (med.Count > 0)
            {
                RunAction(med.Dequeue());
            }
            else if (low.Count > 0)
            {
                RunAction(low.Dequeue());
            }
        }

        void RunAction(DisplayAction da)
        {
            // The ID is pushed before the action runs, so IsDisplaying already returns true while
            // the display opens.
            displaysStack.Push(da.id);
            da.action.Invoke();
            OnDisplayOn?.Invoke();
        }

        void ShowDisplay(DisplayAction da)
        {
            // Nested skips the queues and the open-display check, so it shows on top of whatever
            // is open and adds a second stack entry.
            if (da.priority == DisplayPriority.Nested)
            {
                RunAction(da);
                return;
            }

            if (da.priority == DisplayPriority.Low)
                low.Enqueue(da);
            else if (da.priority == DisplayPriority.Medium)
                med.Enqueue(da);
            else if (da.priority == DisplayPriority.High)
                high.Enqueue(da);

            // If a display is already open, this returns without starting anything, and the new
            // entry waits for DisplayClosed.
            RunNext();
        }

        bool QueuesAreEmpty()
        {
            return high.Count == 0 && med.Count == 0 && low.Count == 0;
        }

        void PushNewDisplayAction(System.Action action, DisplayPriority prio)
        {
            DisplayAction d = new DisplayAction();
            d.action = action;
            d.id = nextID++;
            d.priority = prio;

            ShowDisplay(d);
        }

        /// <summary>
        /// Must be called once for each display started; popping an empty Stack throws
        /// InvalidOperationException.
        /// </summary>
        public void DisplayClosed()
        {
            displaysStack.Pop();
            // When the screen becomes free and work is pending, the next display starts and
            // OnDisplayOff is skipped. Otherwise OnDisplayOff fires, even when a nested display
            // closes while its parent is still open.
            if (!IsDisplaying() && !QueuesAreEmpty())
            {
                RunNext();
                return;
            }

            OnDisplayOff?.Invoke();
        }

        public bool IsDisplaying()
        {
            return displaysStack.Count != 0;
        }

        public void DisplayLobbyGenericPopUp(LobbyGenericMsgType type, DisplayPriority prio = DisplayPriority.Low)
        {
            System.Action a = () => {
                UISGGenericPopUp.ShowDialog(type);
            };

            PushNewDisplayAction(a, prio);
        }

        public void DisplaySlotGenericPopUp(SlotGenericMsgType type, SlotWinType winType = SlotWinType.None, DisplayPriority prio = DisplayPriority.Low)
        {
            System.Action a = () => {
                UISGGenericPopUp.ShowDialog(type, winType);
            };

            PushNewDisplayAction(a, prio);
        }

        public void DisplayShop(DisplayPriority prio = DisplayPriority.Low)
        {
            System.Action a = () => {
                UISGShop.Show();
            };

            PushNewDisplayAction(a, prio);
        }

        public void DisplayDON(int gameWin, DisplayPriority prio = DisplayPriority.Low)
        {
            System.Action a = () => {
                UIDoubleGame.Show(gameWin);
            };

            PushNewDisplayAction(a, prio);
        }

        public void DisplayPayTable(SlotGame slotObject ,DisplayPriority prio = DisplayPriority.Low)
        {
           System.Action a = () => {
                UISGPayTable.Show(slotObject);
			}; 

            PushNewDisplayAction(a, prio);
        }

        public void DisplayBonus(int type, int reward, DisplayPriority prio = DisplayPriority.Low)
        {
            // Only 0 and 1 map to a bonus screen; any other type queues nothing.
            if (type == 0)
            {
                System.Action a = () => {
                    UISGBonus1.Show(reward);
                };
                PushNewDisplayAction(a, prio);
            }
            else if (type == 1)
            {
                System.Action a = () => {
                    UISGBonus2.Show(reward);
                };
                PushNewDisplayAction(a, prio);
            }
        }
    }
}
