/*
 * One clickable cell of the black-and-white board: a click sends its stored grid coordinates to
 * the owning BlackAndWhite and plays a sound, and BlackAndWhite calls back through SetColor to
 * recolour it. SetItem must run before any click, because parent is unset until then.
 */
using UnityEngine;
using UnityEngine.UI;
public class BWItem : MonoBehaviour
{
    private BlackAndWhite parent;
    private int x;
    private int y;
    Button btn_Click;
    Image img_Click;
    Animator m_anim;
    AudioSource m_audio;
    /// <summary>
    /// Indexed by colorID: 0 is white and 1 is dark grey, matching the 0/1 values BlackAndWhite
    /// keeps per cell.
    /// </summary>
    Color[] colors = new Color[] {Color.white,new Color(0.245283f,0.245283f,0.245283f)};
    private void Awake()
    {
        btn_Click = GetComponent<Button>();
        img_Click = GetComponent<Image>();
        btn_Click.onClick.AddListener(OnItemClick);
        m_anim = GetComponent<Animator>();
        m_audio = GetComponent<AudioSource>();
    }

    public void SetItem(BlackAndWhite blackAndWhite,int x,int y)
    {
        this.parent = blackAndWhite;
        this.x = x;
        this.y = y;
    }
    void OnItemClick()
    {
        parent.SetClick(x,y,true);
        m_audio.Play();
    }
    public void SetScrambleClick()
    {
        parent.SetClick(x,y,false);
    }
    /// <summary>
    /// Animated changes go through the Animator; instant ones disable it so it cannot override the
    /// directly assigned Image colour.
    /// </summary>
    public void SetColor(int colorID,bool isAnim)
    {
        if(isAnim)
        {
            m_anim.enabled = true;
            if(colorID == 0)
            {
                SetTrigger("ToWhite");
            }
            else
            {
                SetTrigger("ToBlack");
            }
        }
        else
        {
            m_anim.enabled = false;
            img_Click.color = colors[colorID];
        }
        
    }
    void SetTrigger(string triggerName)
    {
        m_anim.ResetTrigger("ToWhite");
        m_anim.ResetTrigger("ToBlack");
        m_anim.SetTrigger(triggerName);
    }
}
