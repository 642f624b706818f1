using UnityEngine;

public class ButtonSound : MonoBehaviour {

    public AudioClip sound;

    void OnClick() {
        // 사운드가 켜져 있고 버튼이 활성화된 경우에만 재생
        if(PlayerData.SoundOnOff && this.GetComponent<UIButton>().enabled) {
            Global.soundAudio.PlayOneShot(sound);
        }
    }
}
