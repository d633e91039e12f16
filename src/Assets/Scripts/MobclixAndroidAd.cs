/*
 * Lists the ad sizes offered for Mobclix ads on Android.
 */
using UnityEngine;

public enum MobclixAndroidAd {
  Size320x50,
  Size300x250,
  MASTHEAD
} // enum
