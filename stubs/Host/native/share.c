/* Stand-in for the iOS app's own native functions that UIManager.CallSocialShare and
   CallSocialShareAdvanced reach through DllImport("__Internal"): they print the fields they get. */
#include <stdio.h>

typedef struct { const char *title; const char *message; } ConfigStruct;
typedef struct { const char *text; const char *url; const char *image; const char *subject; } SocialSharingStruct;

void showAlertMessage(ConfigStruct *conf)
{
    printf("native: alert title=%s message=%s\n", conf->title, conf->message);
    fflush(stdout);
}

void showSocialSharing(SocialSharingStruct *conf)
{
    printf("native: share text=%s url=%s image=%s subject=%s\n", conf->text, conf->url, conf->image, conf->subject);
    fflush(stdout);
}
