/*
 * Lists the languages the player can choose between, English and Russian.
 */
using UnityEngine;

public enum ChoosedLanguage {
    English,
    Russian
};
