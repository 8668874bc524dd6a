/*
 * Base for interaction rules stored as ScriptableObject assets. Callers use Validate, which
 * chooses the entity set and passes it to each subclass's ValidateImplementation. The class also
 * holds an optional feedback icon and splash message. It implements ILocalizableData so that
 * message can be given a localization term, exported, refreshed from a translation table, or have
 * its term cleared.
 */
using System;
using System.Collections.Generic;
using Entitas;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public abstract class BaseInteractionCondition : ScriptableObject, ILocalizableData
    {
        [Tooltip("This will only check players, regardless of their locality trigger conditions")]
        public bool TargetAllPlayers;

        [Header("Optional UI Feedback")]
        public EmojiIconType feedbackIconType;
        [TextArea] public string feedbackSplashMSG;
        
        public string feedbackSplashMSGTerm;
        
        protected abstract bool ValidateImplementation(InteractableBehaviour interactable,
            HashSet<GameEntity> targetEntities);

        public void GenerateLocalizedTerm(string category)
        {
            // An existing term is kept, so regenerating never renames a term already in use, and a
            // blank message gets no term. Example: category C and asset name N give the term
            // "C/N".
            if (!string.IsNullOrEmpty(feedbackSplashMSGTerm)) {
                return;
            }

            if (string.IsNullOrEmpty(feedbackSplashMSG)) {
                return;
            }

            feedbackSplashMSGTerm = $"{category}/{name}";
        }
        
        public void UpdateLocalizedContents(IDictionary<string, string> collection)
        {
            if (string.IsNullOrEmpty(feedbackSplashMSGTerm)) {
                return;
            }

            // A term missing from the collection leaves the current message unchanged.
            if (collection.TryGetValue(feedbackSplashMSGTerm, out var feedbackValue)) {
                feedbackSplashMSG = feedbackValue;
            }
        }

        public void GetLocalizedData(IList<LocalizedString> localizedStrings)
        {
            if (string.IsNullOrEmpty(feedbackSplashMSGTerm)) {
                return;
            }
            
            localizedStrings.Add(new LocalizedString(feedbackSplashMSGTerm, feedbackSplashMSG));
        }

        public void RemoveGeneratedTerm()
        {
            feedbackSplashMSGTerm = string.Empty;
        }

        public bool Validate(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
        {
            // Only player ids 0 and 1 are looked up, so at most two players are gathered. A player
            // missing from the context is skipped, and if neither exists ValidateImplementation
            // receives an empty set.
            var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            var player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            if (TargetAllPlayers)
            {
                HashSet<GameEntity> allPlayers = new HashSet<GameEntity>();
                if (player1 is not null)
                {
                    allPlayers.Add(player1);
                }
                if (player2 is not null)
                {
                    allPlayers.Add(player2);
                }
                return ValidateImplementation(interactable, allPlayers);
            }
            else
            {
                return ValidateImplementation(interactable, targetEntities);
            }
        }
    }
}
