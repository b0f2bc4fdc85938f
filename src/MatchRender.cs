/*
 * Unity MonoBehaviour exposing a parameterless setMatchResult method whose body is empty.
 */
using System;
using UnityEngine.UI; 
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class MatchRender : MonoBehaviour {
    
    public void setMatchResult () {

    }

}
