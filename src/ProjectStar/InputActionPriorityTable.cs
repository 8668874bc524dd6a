/*
 * Addressable singleton that resolves competing input actions. Filter scans contentTable in order
 * and finds the first input entity whose action ID and event type match an entry and that the
 * entry's filter allows. It then marks every other entity in the group destroyed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Rewired;

namespace ProjectStar
{
    public class InputActionPriorityTable : AddressableSingletonScriptableObject<InputActionPriorityTable>
    {
        [Serializable]
        public class InputActionInfo
        {
            [ActionIdProperty(typeof(RewiredConsts.Action))]
            public int actionID;
            public InputActionFilter filter;
            public List<InputActionEventType> eventTypeTable = new();
        }

        public List<InputActionInfo> contentTable = new();

        public void Filter(IGroup<InputEntity> inputActions)
        {
            InputEntity targetInput = null;
            // Table order is priority order. The outer loop runs over table entries, so an earlier
            // entry wins even over an input that came first in the group.
            foreach (var input in contentTable)
            {
                foreach (var inputAction in inputActions)
                {
                    if (input.actionID == inputAction.inputAction.actionId && input.eventTypeTable.Contains(inputAction.inputActionData.value.eventType))
                    {
                        if (input.filter.CanProcess(input.actionID, inputAction.inputPlayerId.value))
                        {
                            targetInput = inputAction;
                            break;
                        }
                    }
                }
                if (targetInput is not null) break;
            }
            // If nothing matches, no inputs are destroyed.
            if (targetInput is not null)
            {
                foreach (var inputAction in inputActions)
                {
                    if (targetInput == inputAction) continue;
                    inputAction.isDestroyed = true;
                }
            }

        }
    }
}
