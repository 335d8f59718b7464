-- UID02205B: the rows the panel's framework tables need, and sample master data to work with at once.
INSERT INTO CCYRTBM (CCY_CODE, XCHG_RATE) VALUES ('HKD', 1), ('USD', 7.8), ('EUR', 8.45);
INSERT INTO ACCDTBM (ACC_CODE, ACC_NAME01, SIGN_CODE) VALUES ('1100', 'Trade debtors', 'D'), ('4000', 'Sales', 'C'),
    ('2200', 'Output tax', 'C');
INSERT INTO ARVHDTM (AR_NO, ODTP_STATUS) VALUES ('AR0001', 'OPEN'), ('AR0002', 'POSTED');
INSERT INTO ARVDTLM (AR_DT, AR_NO, SERIAL_NO, CCY_CODE, XCHG_RATE, ACC_CODE, SIGN_CODE, AR_CCY_AMT, AR_DET_AMT, AR_RMKS) VALUES
    ('D00000000001', 'AR0001', 1, 'HKD', 1, '1100', 'D', 1000, 1000, 'Invoice 1001'),
    ('D00000000002', 'AR0001', 2, 'HKD', 1, '4000', 'C', 900, 900, 'Sales'),
    ('D00000000003', 'AR0001', 3, 'HKD', 1, '2200', 'C', 100, 100, 'Output tax'),
    ('D00000000004', 'AR0002', 1, 'USD', 7.8, '1100', 'D', 100, 780, 'Invoice 1002'),
    ('D00000000005', 'AR0002', 2, 'USD', 7.8, '4000', 'C', 100, 780, 'Sales');
INSERT INTO ZZHDKEYM VALUES ('UID02205B', 5);

INSERT INTO ZZSETTINGM VALUES ('ZZOrderByAsc', 'YES'), ('ZZLOOKUP_ANY_COLUMN', 'YES');
INSERT INTO ZZDEFAULTM VALUES ('UID02205B', 'CCY_CODE', 'HKD'), ('UID02205B', 'SIGN_CODE', 'D');
INSERT INTO ZZSTATUSCHK VALUES ('ODTP_CODE_DT', 'POSTED', 'ADDNEW', 'The voucher is posted: its lines cannot change'),
    ('ODTP_CODE_DT', 'POSTED', 'UPDATE', 'The voucher is posted: its lines cannot change'),
    ('ODTP_CODE_DT', 'POSTED', 'DELETE', 'The voucher is posted: its lines cannot change');

INSERT INTO ZZUSQLM VALUES
    ('QID02205B', 'ARVDTLM.AR_DT;ARVDTLM.SERIAL_NO;ARVDTLM.CCY_CODE;ARVDTLM.XCHG_RATE;ARVDTLM.ACC_CODE;ARVDTLM.SIGN_CODE;ARVDTLM.AR_CCY_AMT;ARVDTLM.AR_DET_AMT;ARVDTLM.AR_RMKS',
        'ARVDTLM', 'ARVDTLM.AR_DT'),
    ('QDD02205B', 'ARVDTLM.AR_RMKS', 'ARVDTLM', 'ARVDTLM.AR_RMKS'),
    ('UGET0083A', 'CCYRTBM.CCY_CODE;CCYRTBM.XCHG_RATE', 'CCYRTBM', 'CCYRTBM.CCY_CODE'),
    ('UGET0101A', 'ACCDTBM.ACC_CODE;ACCDTBM.ACC_NAME01', 'ACCDTBM', 'ACCDTBM.ACC_CODE');

INSERT INTO ZZBTNSM (BTNS_CODE, BTN_CODE, ORDINAL, CAPTION, EVENT_CODE, EVENT_STATUS, STATUS_CODE, DATA_CODE) VALUES
    ('BASIC', 'FIRST', 1, 'First', 'FIRST', 'VIEW', 'VIEW', ''),
    ('BASIC', 'PREV', 2, 'Previous', 'PREV', 'VIEW', 'VIEW', ''),
    ('BASIC', 'NEXT', 3, 'Next', 'NEXT', 'VIEW', 'VIEW', ''),
    ('BASIC', 'LAST', 4, 'Last', 'LAST', 'VIEW', 'VIEW', ''),
    ('BASIC', 'LOOKUP', 5, 'Lookup', 'LOOKUP', 'VIEW', 'VIEW', ''),
    ('BASIC', 'NEW', 6, 'New', 'NEW', 'ADDNEW', 'VIEW', ''),
    ('BASIC', 'EDIT', 7, 'Edit', 'EDIT', 'UPDATE', 'VIEW', 'Verified'),
    ('BASIC', 'SAVE', 8, 'Save', 'SAVE', 'VIEW', 'ADDNEW,UPDATE', ''),
    ('BASIC', 'DELETE', 9, 'Delete', 'DELETE', 'VIEW', 'VIEW', 'Verified'),
    ('BASIC', 'CANCEL', 10, 'Cancel', 'CANCEL', 'VIEW', 'ADDNEW,UPDATE', '');

INSERT INTO ZZCAPTIONM VALUES ('UID02205B', 'lbl_UID02205B', 'Voucher lines'),
    ('UID02205B', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'), ('UID02205B', 'lbl_AR_NO', 'Voucher no.'),
    ('UID02205B', 'lbl_SERIAL_NO', 'Line no.'), ('UID02205B', 'lbl_AR_DT', 'Line key'),
    ('UID02205B', 'lbl_CCY_CODE', 'Currency'), ('UID02205B', 'lbl_XCHG_RATE', 'Exchange rate'),
    ('UID02205B', 'lbl_ACC_CODE', 'Account'), ('UID02205B', 'lbl_ACC_NAME01', 'Account name'),
    ('UID02205B', 'lbl_SIGN_CODE', 'Dr/Cr'), ('UID02205B', 'lbl_AR_CCY_AMT', 'Amount'),
    ('UID02205B', 'lbl_AR_DET_AMT', 'Local amount'), ('UID02205B', 'lbl_AR_RMKS', 'Remarks'),
    ('UID02205B', 'lbl_AR_DR_AMT', 'Total Dr'), ('UID02205B', 'lbl_AR_CR_AMT', 'Total Cr'),
    ('UID02205B', 'lbl_DIFF_DET_AMT', 'Difference'), ('UID02205B', 'lbl_USECURITY_CODE1', 'Security code 1'),
    ('UID02205B', 'lbl_USECURITY_CODE2', 'Security code 2'), ('UID02205B', 'lbl_USECURITY_CODE3', 'Security code 3'),
    ('UID02205B', 'lbl_USECURITY_CODE4', 'Security code 4'), ('UID02205B', 'lbl_USECURITY_CODE5', 'Security code 5'),
    ('UID02205B', 'lbl_USECURITY_CODE6', 'Security code 6'), ('UID02205B', 'lbl_USECURITY_RIGHT', 'Security right'),
    ('UID02205B', 'lbl_USTAGE_CODE', 'Stage'), ('UID02205B', 'lbl_UZADD_DATE', 'Added on'),
    ('UID02205B', 'lbl_UZADD_USER', 'Added by'), ('UID02205B', 'lbl_UZCHG_DATE', 'Changed on'),
    ('UID02205B', 'lbl_UZCHG_USER', 'Changed by'), ('UID02205B', 'lbl_UXDIR_CODE', 'Folder'),
    ('UID02205B', 'lbl_XUID_CODE', 'Panel'), ('UID02205B', 'lbl_ODTP_STATUS', 'Voucher status'),
    ('UID02205B', 'lbl_LOOKUP_COLUMN_NAME', 'Lookup column'),
    ('UID02205B', 'DataMiss', 'is missing'), ('UID02205B', 'DataNotFd', 'is not found'),
    ('UID02205B', 'InvalidData', 'is not valid'), ('UID02205B', 'DataExist', 'exists already'),
    ('UID02205B', 'DataEOF', 'this is the last line'), ('UID02205B', 'DataBOF', 'this is the first line'),
    ('UID02205B', 'DataBlank', 'there are no lines'), ('UID02205B', 'NotAccessRight', 'you have no right to see it'),
    ('UID02205B', 'NotAddnewRight', 'you have no right to add'), ('UID02205B', 'NotUpdateRight', 'you have no right to change'),
    ('UID02205B', 'NotDeleteRight', 'you have no right to delete'), ('UID02205B', 'SystemError', 'could not be done');
