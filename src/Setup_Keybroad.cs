/*
 * Keeps a horizontal Scrollbar and the keyboard's local x-position in step, with value 0..1
 * mapping x from maxX down to -maxX. Update pushes the position into the bar each frame, and bar
 * changes move the keyboard and this object unless a mouse press has handed dragging to the
 * ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setup_Keybroad : MonoBehaviour
{
    public static Setup_Keybroad instance;

    public Transform Target;
    public Transform Key_Broad;
    public bool checkMenu;

    [SerializeField] ScrollRect Scroll;

    [SerializeField] Canvas canvas;
    [SerializeField] Scrollbar scrollHandle;
    Transform m_Transform;
    RectTransform rectHandle;

    float canvasX;
    float widthHandle;
    float maxX;
    float xHandle;

    public bool checkChangePosKeyBoard;
    

    //Chay khong phu thuoc Update
    private void Awake()
    {
        if (instance == null)
            instance = this;
    }



    void Start()
    {
        m_Transform = transform;
        
        canvasX = canvas.GetComponent<CanvasScaler>().referenceResolution.x;
        widthHandle = Key_Broad.gameObject.GetComponent<RectTransform>().rect.width;


        scrollHandle.value = 0.5f;
        // The bar size is the share of the reference width the scaled keyboard fills: reference
        // width 1920 and keyboard width 2400 at scale 1 give 0.8.
        scrollHandle.size = canvasX / (widthHandle*Key_Broad.localScale.x);

        


        // Half of how far the scaled keyboard overflows the reference width, so 2400 and 1920 give
        // 240.
        maxX = widthHandle * Key_Broad.localScale.x / 2 - canvasX / 2;     
        // With maxX 240, x = 0 gives (240 - 0) / 480 = 0.5.
        xHandle =( maxX - Key_Broad.localPosition.x)/ (maxX * 2);

        
        

        scrollHandle.onValueChanged.AddListener((a) =>
        {
            ChangePosKeyBroad();
        });

    }

    void OnMouseExit()
    {
        if(checkMenu == false)
        {
            checkChangePosKeyBoard = false;
            Scroll.horizontal = false;

            m_Transform.position = new Vector3(Key_Broad.position.x, m_Transform.position.y, m_Transform.position.z);
        }
        
    }

    void OnMouseDown()
    {
        if (checkMenu == false)
        {
            // While this is set, scrollbar changes no longer move the keyboard, so ScrollRect
            // dragging drives it alone.
            checkChangePosKeyBoard = true;
            Scroll.horizontal = true;

            m_Transform.position = new Vector3(Key_Broad.position.x, m_Transform.position.y, m_Transform.position.z);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        maxX = widthHandle * Key_Broad.localScale.x / 2 - canvasX / 2;   
        xHandle =( maxX - Key_Broad.localPosition.x)/ (maxX * 2);

        // Setting the value can fire onValueChanged, which writes back the same x when not
        // dragging.
        scrollHandle.value = xHandle;

    }

    public void ChangePosKeyBroad()
    {
        if (checkChangePosKeyBoard == false)
        {
            
            float handleX = scrollHandle.value;

            Key_Broad.localPosition = new Vector3(maxX - handleX * (maxX * 2), Key_Broad.localPosition.y, Key_Broad.localPosition.z);
            m_Transform.localPosition = new Vector3(maxX - handleX * (maxX * 2), m_Transform.localPosition.y, m_Transform.localPosition.z);
        }
    }

    public void SetupSizeScroll()
    {
        // Recomputes the bar size after the keyboard's scale changes.
        scrollHandle.size = canvasX / (widthHandle * Key_Broad.localScale.x);
    }


}
