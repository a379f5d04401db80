// Stand-in for RCC's runtime settings: the steering strength the car controller scales its turns by.
public static class RCC_Customization
{
    public static void SetSHStrength(RCC_CarControllerV3 car, float strength)
    {
        car.steerStrength = strength;
    }
}
